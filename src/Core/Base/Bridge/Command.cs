using System;
using System.Collections.Generic;
#if UNITY_IOS
using System.Runtime.InteropServices;
#endif

using UnityEngine;

using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge
{
	/// <summary>
	/// A command to the SDK's native side: a name, parameters sent as JSON, and a CommandResult.
	/// In the editor and PC players there is no native side, and the ExecuteInEditor handler
	/// answers instead.
	/// </summary>
	public class Command
	{
		/** Java class of the native side's bridge on Android */
		const string BridgeClass = "com.ixdalor.sdk.unity.CommandBridge";

		string name;
		Dictionary<string, object> parameters = new Dictionary<string, object> ();

		/// <summary>
		/// Answers the command in the editor and PC players; it gets the parameters as JSON.
		/// </summary>
		public event Func<string, CommandResult> ExecuteInEditor;

		/// <summary>
		/// A command with the given name.
		/// </summary>
		public Command (string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Sets a parameter, overwriting.
		/// </summary>
		public void AddParam (string key, object value)
		{
			DicUtil.AddObj (parameters, key, value);
		}

		/// <summary>
		/// Runs the command.
		/// </summary>
		public CommandResult Execute ()
		{
			return Execute (null);
		}

		/// <summary>
		/// Runs the command's method. In the editor and PC players the result is the handler's,
		/// or an empty CommandResult where none is attached.
		/// </summary>
		public CommandResult Execute (string method)
		{
			string json = JSONUtil.Serialize (parameters);
			if (Runtime.IsUnityEditorOrPCPlayer ()) {
				return ExecuteInEditor != null ? ExecuteInEditor (json) : new CommandResult ();
			}
			Dictionary<string, object> reply = JSONUtil.Deserialize (CallNative (name, method, json));
			CommandResult result = new CommandResult ();
			result.retCode = DicUtil.GetInt (reply, Name.retCode, -1);
			result.retValue = DicUtil.GetStr (reply, Name.retValue, null);
			return result;
		}

#if UNITY_IOS
		[DllImport ("__Internal")]
		static extern string _IxdalorExecuteCommand (string name, string method, string json);

		static string CallNative (string name, string method, string json)
		{
			return _IxdalorExecuteCommand (name, method, json);
		}
#else
		static string CallNative (string name, string method, string json)
		{
			using (AndroidJavaClass bridge = new AndroidJavaClass (BridgeClass)) {
				return bridge.CallStatic<string> ("execute", name, method, json);
			}
		}
#endif
	}
}
