using System;

using UnityEngine;

namespace Ixdalor.Core.Base.Common
{
	/// <summary>
	/// The SDK's log, written through Unity's Debug. Debug and verbose lines are written only
	/// while debug logging is on; info and error lines always.
	/// </summary>
	public class MLog
	{
		static bool debugLogEnabled = false;

		/// <summary>Turns debug (and verbose) logging on or off.</summary>
		public static void setDebugLogEnabled (bool enabled)
		{
			debugLogEnabled = enabled;
		}

		/// <summary>Whether debug lines are written.</summary>
		public static bool isDebugLogEnabled ()
		{
			return debugLogEnabled;
		}

		/// <summary>Whether verbose lines are written: while debug logging is on.</summary>
		public static bool isVerboseLogEnabled ()
		{
			return debugLogEnabled;
		}

		/// <summary>A debug line.</summary>
		public static void d (string message)
		{
			if (debugLogEnabled) {
				Debug.Log (message);
			}
		}

		/// <summary>A debug line, formatted.</summary>
		public static void df (string format, params object[] args)
		{
			d (string.Format (format, args));
		}

		/// <summary>A verbose line, formatted.</summary>
		public static void vf (string format, params object[] args)
		{
			if (isVerboseLogEnabled ()) {
				Debug.Log (string.Format (format, args));
			}
		}

		/// <summary>An info line.</summary>
		public static void i (string message)
		{
			Debug.Log (message);
		}

		/// <summary>An info line, formatted.</summary>
		public static void ifo (string format, params object[] args)
		{
			i (string.Format (format, args));
		}

		/// <summary>An error line.</summary>
		public static void e (string message)
		{
			Debug.LogError (message);
		}

		/// <summary>An exception.</summary>
		public static void ex (Exception exception)
		{
			Debug.LogException (exception);
		}
	}
}
