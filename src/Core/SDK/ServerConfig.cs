using System;

namespace Ixdalor.Core.SDK
{
	/// <summary>
	/// The servers the SDK can talk to.
	/// </summary>
	public class ServerConfig
	{
		/// <summary>
		/// Server types; invalid where the settings name none.
		/// </summary>
		public enum ServerType
		{
			invalid,
			sandbox,
			production
		}

		/// <summary>
		/// The server type that the text names exactly, invalid for any other text.
		/// </summary>
		public static ServerType getEnvironmentFromString (string serverType)
		{
			if (Enum.IsDefined (typeof(ServerType), serverType)) {
				return (ServerType)Enum.Parse (typeof(ServerType), serverType);
			}
			return ServerType.invalid;
		}
	}
}
