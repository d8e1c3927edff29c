namespace Ixdalor.Core.Base.Net
{
	/// <summary>
	/// The SDK's HTTP client.
	/// </summary>
	public class HttpClient
	{
		/// <summary>
		/// The user agent of the SDK's HTTP requests.
		/// </summary>
		public static string DefaultUserAgent { get; set; }
	}
}
