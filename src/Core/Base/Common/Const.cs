namespace Ixdalor.Core.Base.Common
{
	/// <summary>
	/// Names of the SDK.
	/// </summary>
	public class Const
	{
		/// <summary>
		/// The kit's name, used in log lines and as the prefix of preference names.
		/// </summary>
		public const string SDKIxdalorName = "Ixdalor";

		/// <summary>
		/// The SDK's name, to which the platform is joined in the SDK type.
		/// </summary>
		public const string SDKName = "ixdalor-unity";
	}
}
