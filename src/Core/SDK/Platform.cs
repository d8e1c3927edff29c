/*
 * Gathers the app's identity and device data once and exposes it through a singleton. Every access
 * to Instance runs Init, which does the work only until one run completes and sets the static
 * initialized flag. A failing run is logged, may show a red mock dialog outside production, and is
 * retried on the next access. A run validates the stored AppConfig and sets up server URLs, the
 * HTTP user agent and the session's consumer keys. It then asks native code for device data and
 * finally registers SDK cookies with the web view.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Ixdalor.Core.SDK;
using Ixdalor.Core.Base.Bridge;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Net;
using Ixdalor.Core.Base.Ui;
using Ixdalor.Core.Base.Ui.Mock;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.SDK
{
	/**
	 * MobageプラットフォームにアクセスするためのAPI
	 */
	public class Platform
	{
		// static constructorでインスタンスを生成する
		static readonly Platform instance = new Platform();

		private Platform() {
		}
		
		/// <summary>
		/// This flag is set only at the very end of a successful _Init, so a run that throws
		/// partway leaves it false.
		/// </summary>
		internal static bool initialized = false;

		/** アプリID */
		public string AppId { get; private set; }

		/** OpenDUID */
		public string DUID { get; private set; }

		/** 現在設定されているサーバのタイプ */
		public ServerConfig.ServerType CurrentServerType { get; private set; }

		/** SDK Type */
		internal string SDKType { get; private set; }

		/** SDK Duid */
		internal string SdkDuid { get; private set; }

		/** Bundle Id */
		internal string BundleId { get; private set; }

		/** Bundle Version */
		internal string BundleVersion { get; private set; }

		/**
		 * ユーザーエージェント
		 */
		internal string UserAgent { get; private set; }
			
		/**
		 * デバイスタイプ
		 */
		internal string DeviceType { get; private set; }

		/**
		 * キャリア
		 */
		internal string Carrier { get; private set;	}

		/**
		 * ロケール
		 */
		internal string Locale { get; private set; }

		/**
		 * accept language
		 */
		internal string AcceptLang { get; private set; }

		/**
	 * タイムゾーン
	 */
		internal string TimeZone { get; private set; }

		/**
		 * デバイスモデル
		 */
		internal string DeviceModel { get; private set; }

		/**
		 * モデル
		 */
		internal string Model { get; private set; }

		/**
		 * OSのバージョン
		 */
		internal string OSVer { get; private set; }

		/**
		 * SDK Cookie Domain
		 */
		internal string SDKCookieDomain { get; private set; }

		/**
	 * SDK用のクッキー
	 */
		internal Dictionary<string,string> SDKCookies { get; private set; }

		/**
		 * enabled limit ad tracking 取得キー
		 */
		internal string IDFA { get; private set; }

		/**
		 * UIID for iOS 6デバイス対応
		 */
		internal string UIID { get; private set; }

		/**
		 * Device Family
		 */
		internal string DeviceFamily { get; private set; }

	
		/**
		 * シングルトン。
		 */
		public static Platform Instance {
			// Init runs on every access; after a successful run it returns at once under the lock.
			get { 
				instance.Init ();
				return instance;
			}
		}


		public bool IsProduction ()
		{
			return CurrentServerType == ServerConfig.ServerType.production;
		}

		/**
	 * 初期化
	 */
		public static void Initialize ()
		{
			// Apart from logging, this forces initialization through the Instance getter.
			MLog.d ("Initialize AppId=" + Instance.AppId);
		}

		/**
	 * 初期化
	 */
		private void Init (){
			try{
				_Init();
			}catch (Exception e) {
				MLog.ex(e);
				MLog.d ("CurrentServerType " + CurrentServerType);
				// CurrentServerType is reset to invalid before validation, so a failed config
				// check shows the dialog. A failure after a production type has been parsed does
				// not show it.
				if (!IsProduction()) {
					MockDialog.ShowDialog(e.Message + "\nPlease check 'Edit Settings' menu.",400,100, Color.red);
				}
			}
		}
		/**
		 * 初期化
		 */
		private void _Init ()
		{
			// Locking on the instance serializes concurrent first accesses, so only one thread
			// performs initialization.
			lock (this) {
				if (initialized) {
					return;
				}
				MLog.i("============================== " + Const.SDKIxdalorName + " Initialize");
				// Debug logging is switched before DumpEnv and the later logs, so they follow the
				// setting.
				MLog.setDebugLogEnabled(EnableDebugMode());
				Runtime.DumpEnv ();

				// 環境タイプ
				CurrentServerType = ServerConfig.ServerType.invalid;

				// アプリの設定
				AppConfig appConfig = AppConfig.Load ();
				// Each missing required setting throws, which leaves initialized false and
				// triggers the retry path.
				if (string.IsNullOrEmpty (appConfig.appId)) {
					throw new Exception ("AppId is not found");
				}
				if (string.IsNullOrEmpty (appConfig.serverType)) {
					throw new Exception ("ServerType is not found");
				}
				if (string.IsNullOrEmpty (appConfig.verifier)) {
					throw new Exception ("Verifier is not found");
				}
				CurrentServerType = ServerConfig.getEnvironmentFromString (appConfig.serverType);
				AppId = appConfig.appId;
				// SDK Type
				SDKType = Const.SDKName + (Runtime.IsIOS() ? "-ios" : "-android");
				DeviceType = Runtime.IsIOS() ? "iosNative" : "androidNative";

				MLog.ifo("ServerType:{0}, AppId:{1}, SDKType:{2}, SDKVersion:{3}, BUILD_HASH:{4}, BUILD_TIME:{5} ",
			         CurrentServerType, AppId, SDKType, "0.4.1", "450258c", "20140725_1741");

				// サーバーと通信するためのOAuth認証用キー等の設定
				URLConfig.initialize(CurrentServerType, 1); 

				// User Agent
				if (!Runtime.IsWindowsUnityEditorOrPCPlayer ()) {
					// On a Windows editor or PC player, UserAgent stays null and HttpClient's
					// default user agent is left as it is.
					UserAgent = SDKType + "/0.4.1";
					HttpClient.DefaultUserAgent = UserAgent;
					MLog.df ("DefaultUserAgent :{0}", HttpClient.DefaultUserAgent);
				}

				// 認証用キー
				string consumerKey = "sdk_app_id:" + appConfig.appId;
				// The stored verifier is decrypted into the session's consumer secret, which is
				// also passed to the native initializer.
				string consumerSecret = Decrypt.DecryptVerifier (AppConfig.Load ().verifier);
				Session.Instance.SetConsumer (consumerKey, consumerSecret);
				MLog.vf ("consumerKey :{0}", consumerKey);


				// ネイティブから値を取得して初期化
				Dictionary<string, object> nativeInitData = getNativeInitData (appConfig.appId, consumerSecret, appConfig.useAdvertisingID);
				// Missing entries read as empty strings, so fields absent from the native result
				// end up empty rather than null.
				DUID = DicUtil.GetStr (nativeInitData, Name.duid, string.Empty);
				SdkDuid = DicUtil.GetStr (nativeInitData, Name.sdkDuid, string.Empty);

				// アプリ特定識別子
				IDFA = DicUtil.GetStr (nativeInitData, Name.idfa, string.Empty);
				// (for ios6) アプリ特定識別子
				if (Runtime.IsIOS ()) {
					// UIID is read only on iOS and stays null on other platforms.
					UIID = DicUtil.GetStr (nativeInitData, Name.uiid, string.Empty);
				}

				// バンドルID
				BundleId = DicUtil.GetStr (nativeInitData, Name.bundleId, string.Empty);
				// バンドルバージョン
				BundleVersion = DicUtil.GetStr (nativeInitData, Name.bundleVersion, string.Empty);
				// キャリア名
				Carrier = DicUtil.GetStr (nativeInitData, Name.carrier, string.Empty);
				// ロケール
				Locale = DicUtil.GetStr (nativeInitData, Name.locale, string.Empty);
				// accept language
				AcceptLang = DicUtil.GetStr (nativeInitData, Name.acceptLang, string.Empty);
				// タイムゾーン
				TimeZone = DicUtil.GetStr (nativeInitData, Name.timeZone, string.Empty);
				// デバイスモデル
				DeviceModel = DicUtil.GetStr (nativeInitData, Name.deviceModel, string.Empty);
				// モデル
				Model = Runtime.IsIOS () ? SystemInfo.deviceModel : DicUtil.GetStr (nativeInitData, Name.model, string.Empty);
				// OSのバージョン
				OSVer = DicUtil.GetStr (nativeInitData, Name.osVer, string.Empty);
				// デバイスファミリー
				DeviceFamily = DicUtil.GetStr (nativeInitData, Name.deviceFamily, string.Empty);

				// cookie
				SDKCookieDomain = "." + URLConfig.SP_WEB_BASE_DOMAIN;
				// Cookie names join prefixes; for example, "SP_" + "AD_" + "SDK_TYPE" gives
				// "SP_AD_SDK_TYPE". Dictionary.Add throws on a duplicate key, so every name added
				// here must differ.
				string adKey = "AD_";
				Dictionary<string,string> cookies = new Dictionary<string, string> ();
				cookies.Add("SP_" + adKey + "SDK_TYPE", SDKType);
				cookies.Add("SP_" + adKey + "SDK_GAME_ID", appConfig.appId);
				cookies.Add("SP_" + adKey + "SDK_VERSION", "0.4.1");
				cookies.Add("SP_SDK_DUID", SdkDuid);
				// SDKCookies is the same dictionary object, so the iOS entries added below become
				// part of SDKCookies.
				SDKCookies = cookies;
				if (Runtime.IsIOS ()) {
					SDKCookies.Add ("SP_SDK_IOS_MODEL_NAME", Model);
					SDKCookies.Add ("SP_SDK_IOS_BUNDLE_VERSION", BundleVersion);
					SDKCookies.Add ("SP_SDK_IOS_TARGET_DEVICE_FAMILY", DeviceFamily);
				}
				// Cookieに値を登録する
				WebViewCookie.SetCookies(URLConfig.SP_WEB_BASE_URL, SDKCookieDomain, SDKCookies);

				// 初期化フラグを立てる
				initialized = true;
			}
		}

		/// <summary>
		/// Sends the app id, secret, log flags and advertising-ID flag to native code and returns
		/// its JSON as a dictionary. A nonzero retCode throws, which aborts _Init.
		/// </summary>
		private Dictionary<string, object> getNativeInitData (string appId, string consumerSecret, int useAdvertisingID)
		{
			Command cmd = new Command (Name.CmdSDKInitialize);
			cmd.AddParam (Name.appId, appId);
			cmd.AddParam (Name.consumerSecret, consumerSecret);
			cmd.AddParam (Name.debug_log, MLog.isDebugLogEnabled ());
			cmd.AddParam (Name.verbose_log, MLog.isVerboseLogEnabled());
			cmd.AddParam (Name.useAdvertisingID, useAdvertisingID);
			// This handler's result holds only duid, sdkDuid and acceptLang. When it supplies the
			// data, every other field that _Init reads becomes an empty string.
			cmd.ExecuteInEditor += (string json) => {
				CommandResult result = new CommandResult ();
				Dictionary<string, string> entries = new Dictionary<string, string> () {
					{ Name.duid, Runtime.GetDUID () },
					{ Name.sdkDuid, Runtime.GetHashDeviceId () },
					{ Name.acceptLang, "ja-jp" }
				};
				result.retValue = JSONUtil.Serialize (entries);
				return result;
			};
			CommandResult r = cmd.Execute ();
			if (r.retCode != 0) {
				throw new Exception ("SDK is not initialized.");
			}
			Dictionary<string, object> rdata = JSONUtil.Deserialize (r.retValue);
			DicUtil.Dump (rdata);
			return rdata;
		}
		
		/// <summary>
		/// Debug logging is on exactly when a TextAsset exists at Settings/ENABLE_DEBUG_LOG; its
		/// content is never read.
		/// </summary>
		private static bool EnableDebugMode() {
			return Resources.Load("Settings/ENABLE_DEBUG_LOG") as TextAsset != null;
		} 
	}
}
