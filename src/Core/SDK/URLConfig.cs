namespace Ixdalor.Core.SDK
{
	/// <summary>
	/// The web addresses of the SDK's server.
	/// </summary>
	public class URLConfig
	{
		/// <summary>The domain of the SDK's web server.</summary>
		public static string SP_WEB_BASE_DOMAIN { get; private set; }

		/// <summary>The base URL of the SDK's web server.</summary>
		public static string SP_WEB_BASE_URL { get; private set; }

		/// <summary>
		/// Sets the domain and base URL for the server type: production's own domain, and the
		/// sandbox domain for any other type. version is the web API's version, the first
		/// segment of SP_WEB_BASE_URL's path.
		/// </summary>
		public static void initialize (ServerConfig.ServerType serverType, int version)
		{
			SP_WEB_BASE_DOMAIN = serverType == ServerConfig.ServerType.production ? "web.ixdalor.com" : "sandbox-web.ixdalor.com";
			SP_WEB_BASE_URL = "https://" + SP_WEB_BASE_DOMAIN + "/v" + version + "/";
		}
	}
}
