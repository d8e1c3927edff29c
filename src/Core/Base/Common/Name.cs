namespace Ixdalor.Core.Base.Common
{
	/// <summary>
	/// Command names, methods and JSON keys shared with the SDK's native side.
	/// </summary>
	public class Name
	{
		/// <summary>Command: start the native side and answer the device's data.</summary>
		public const string CmdSDKInitialize = "SDKInitialize";
		/// <summary>Command: the native preference store.</summary>
		public const string CmdPreferences = "Preferences";
		/// <summary>Command: the web view's cookie store.</summary>
		public const string CmdWebViewCookie = "WebViewCookie";

		/// <summary>Method of CmdPreferences: read a preference's values.</summary>
		public const string GetPreference = "GetPreference";
		/// <summary>Method of CmdPreferences: merge updateParams into a preference's values.</summary>
		public const string SavePreference = "SavePreference";

		/// <summary>Keys of the native reply.</summary>
		public const string retCode = "retCode";
		public const string retValue = "retValue";

		/// <summary>Parameter keys.</summary>
		public const string preferenceName = "preferenceName";
		public const string updateParams = "updateParams";
		public const string appId = "appId";
		public const string consumerSecret = "consumerSecret";
		public const string debug_log = "debug_log";
		public const string verbose_log = "verbose_log";
		public const string useAdvertisingID = "useAdvertisingID";
		public const string url = "url";
		public const string domain = "domain";
		public const string cookies = "cookies";

		/// <summary>Keys of the device's data answered by CmdSDKInitialize.</summary>
		public const string duid = "duid";
		public const string sdkDuid = "sdkDuid";
		public const string idfa = "idfa";
		public const string uiid = "uiid";
		public const string bundleId = "bundleId";
		public const string bundleVersion = "bundleVersion";
		public const string carrier = "carrier";
		public const string locale = "locale";
		public const string acceptLang = "acceptLang";
		public const string timeZone = "timeZone";
		public const string deviceModel = "deviceModel";
		public const string model = "model";
		public const string osVer = "osVer";
		public const string deviceFamily = "deviceFamily";
	}
}
