/*
 * Keeps a named set of int and string settings. In the Unity editor or a PC player, every get, set
 * and save goes straight to UnityEngine.PlayerPrefs. On other platforms, the constructor loads the
 * whole set once through a native preferences command into an in-memory cache. Setters then write
 * to both that cache and a pending-changes map, and Save sends only the pending changes. Reads see
 * unsaved values at once, but nothing reaches the native store until a Save succeeds.
 */
using System.Collections.Generic;

using Ixdalor.Core.Base.Bridge;
using Ixdalor.Core.Base.Common;

namespace Ixdalor.Core.Base.Util
{
	/**
	 * AndroidのSharedPreferencesと同等（に見える）クラス。
	 */
	public class SharedPreferences
	{
		string preferenceName;
		/// <summary>
		/// Cache of every value, filled from the JSON of the native load; it stays empty when that
		/// call returns null or empty text.
		/// </summary>
		Dictionary<string, object> allPreferences = new Dictionary<string, object>();
		/// <summary>
		/// Changes made since the last successful Save; they are kept after a failed Save so a
		/// later Save resends them.
		/// </summary>
		Dictionary<string, object> updateParams = new Dictionary<string, object>();

		/**
		 * コンストラクタ
		 */
		public SharedPreferences (string preferenceName)
		{
			// The stored name is prefixed with the kit name, so "x" becomes Const.SDKIxdalorName
			// + "-x"; in the editor each PlayerPrefs key is this name joined directly to the item
			// name.
			this.preferenceName = Const.SDKIxdalorName + "-" + preferenceName;

			Command cmd = GetCommand ();
			CommandResult result = cmd.Execute (Name.GetPreference);
			if (!string.IsNullOrEmpty (result.retValue)) {
				allPreferences = JSONUtil.Deserialize (result.retValue);
			}
		}

		private SharedPreferences ()
		{
		}

		/**
		 * 保存したint値を取得する
		 */
		public int GetInt (string name)
		{
			if (Runtime.IsUnityEditorOrPCPlayer ()) {
				return UnityEngine.PlayerPrefs.GetInt (preferenceName + name);
			}
			// A missing name reads as 0, which is also PlayerPrefs' own default.
			return DicUtil.GetInt (allPreferences, name, 0);
		}

		/**
		 * 保存したstring値を取得する
		 */
		public string GetString (string name)
		{
			if (Runtime.IsUnityEditorOrPCPlayer ()) {
				return UnityEngine.PlayerPrefs.GetString (preferenceName + name);
			}
			// A missing name reads as an empty string, which is also what PlayerPrefs.GetString
			// returns for an absent key.
			return DicUtil.GetStr (allPreferences, name, string.Empty);
		}

		/**
		 * int値を保存する
		 */
		public void SetInt (string name, int value)
		{
			if (Runtime.IsUnityEditorOrPCPlayer ()) {
				UnityEngine.PlayerPrefs.SetInt (preferenceName + name, value);
				return;
			}
			DicUtil.AddInt (updateParams, name, value);
			DicUtil.AddInt (allPreferences, name, value);
		}

		/**
		 * string値を保存する
		 */
		public void SetString (string name, string value)
		{
			if (Runtime.IsUnityEditorOrPCPlayer ()) {
				UnityEngine.PlayerPrefs.SetString (preferenceName + name, value);
				return;
			}
			DicUtil.AddStr (updateParams, name, value);
			DicUtil.AddStr (allPreferences, name, value);
		}

		/**
		 * 保存する
		 */
		public void Save ()
		{
			if (Runtime.IsUnityEditorOrPCPlayer ()) {
				UnityEngine.PlayerPrefs.Save ();
				return;
			}

			// With nothing pending, no native command is sent at all.
			if (updateParams.Count == 0) {
				MLog.d ("updateParams.Count = " + updateParams.Count);
				return;
			}
	
			Command cmd = GetCommand ();
			cmd.AddParam (Name.updateParams, updateParams);
			CommandResult result = cmd.Execute (Name.SavePreference);
			// Only retCode 0 clears the pending map; any other code keeps the changes for the next
			// Save.
			if (result.retCode == 0) {
				updateParams.Clear ();
			}
		}

		/// <summary>
		/// Every native call carries the prefixed name, so loads and saves address the same set.
		/// </summary>
		private Command GetCommand ()
		{
			Command cmd = new Command (Name.CmdPreferences);
			cmd.AddParam (Name.preferenceName, preferenceName);
			return cmd;
		}
	}
}
