/*
 * Holds the app's settings as one lazily loaded object read from an XML asset, using defaults when
 * loading fails. Save copies the current values into a separate backup object, overwrites them,
 * and writes the XML. If anything throws, Save copies the backup values back. Both static setters
 * copy field by field instead of swapping references, so objects already returned by Load see the
 * restored values.
 */
using System;

using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.SDK
{
	public class AppConfig
	{
		/**
		 * アプリID
		 */
		public string appId = string.Empty;
		/**
		 * サーバのタイプ
		 */
		public string serverType = "sandbox";
		/**
		 * Verifier
		 */
		public string verifier = string.Empty;
		/**
		 * IDFAを使用するか
		 */
		public int useIDFA = 1;
		/**
		 * Advertising IDを使用するか
		 */
		public int useAdvertisingID = 1;

		/**
		 * 保存するファイル名
		 */
		static string CONFIG_NAME = "Settings/bridafen_app_config";
		/**
		 * 保存エラー時にバックアップデータに戻すためのデータの保管場所
		 */
		static AppConfig backup = new AppConfig ();

		/// <summary>
		/// The setter ignores null and copies into the existing backup object, so the backup never
		/// shares a reference with the live instance.
		/// </summary>
		static AppConfig Backup {
			get {
				return backup;
			}
			set {
				if (value == null) {
					return;
				}
				backup.appId = value.appId;
				backup.serverType = value.serverType;
				backup.verifier = value.verifier;
				backup.useIDFA = value.useIDFA;
				backup.useAdvertisingID = value.useAdvertisingID;
			}
		}

		/**
		 * ロードに失敗した時や、セーブする前にnewする。
		 */	
		public AppConfig ()
		{
		}

		/**
		 * 自分自身
		 */
		static AppConfig instance;

		/**
		 * シングルトン
		 */
		static AppConfig Instance {
			get {
				lock (syncLock) {
					// The asset is loaded at most once until ReLoad clears the field. A failed
					// load yields defaults, whose empty appId makes Platform initialization throw.
					if (instance == null) {
						instance = SerializeXmlUtil.LoadFromAssets (CONFIG_NAME, typeof(AppConfig)) as AppConfig;
						if (instance == null) {
							// XMLのロードに失敗したら新しいデータを返す
							instance = new AppConfig ();
						}
					}
					return instance;
				}
			}
			set {
				if (value == null) {
					return;
				}
				instance.appId = value.appId;
				instance.serverType = value.serverType;
				instance.verifier = value.verifier;
				instance.useIDFA = value.useIDFA;
				instance.useAdvertisingID = value.useAdvertisingID;
			}
		}

		static readonly object syncLock = new object (); // インスタンス生成のスレッドセーフ化用

		public static void Save (string appId, string serverType, string verifier, int useIDFA, int useAdvertisingID)
		{
			// The lock is re-entrant for the same thread, so the Instance getter locking syncLock
			// again inside here does not deadlock.
			lock (syncLock) {
				try {
					Backup = Instance;
					Instance.appId = appId;
					Instance.serverType = serverType;
					Instance.verifier = verifier;
					Instance.useIDFA = useIDFA;
					Instance.useAdvertisingID = useAdvertisingID;
					SerializeXmlUtil.SaveToAssets (CONFIG_NAME, instance);
				} catch (Exception e) {
					MLog.ex (e);
					MLog.e ("Unable to save app config to " + CONFIG_NAME);
					// The XML write comes last, so a failure there still has every field restored
					// to its pre-Save value.
					Instance = Backup; // XMLが壊れている場合のためにバックアップに戻しておく
				}
			}
		}

		public static AppConfig Load ()
		{
			return Instance;
		}

		// エディタから入力したデータを即反映したいときに使用
		public static AppConfig ReLoad ()
		{
			// ReLoad replaces the object rather than refreshing it, so configs returned earlier
			// keep their old values.
			instance = null;
			return Instance;
		}

	}
}
