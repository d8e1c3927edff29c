using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Threading.Tasks;
using Ixdalor.Core.Base.Common;

using UnityEngine;

namespace Ixdalor.Core.Base.Util
{
    /// <summary>
    /// Platform checks, a debug environment dump, persistent test IDs for desktop builds and a
    /// desktop process runner.
    /// </summary>
    public class Runtime
    {
        /**
         * Application.platform.
         * iPhonePlayer(8),         #iPhone
         * WindowsPlayer(2),        #Window
         * OSXPlayer(0),            #MacOSX
         * WindowsEditor(7),
         * OSXEditor(1).
         * Android(11),
         */
        /// <summary>
        /// return true if development in Unity Editor or  Standalone Player on Windows or Mac.
        /// </summary>
        /// <returns>bool, true if development in Unity Editor.</returns>
        public static bool IsUnityEditorOrPCPlayer()
        {
            // Editor and Windows or Mac standalone players only; any other platform returns false,
            // which makes the ID getters throw and ExecCommand return null.
            return Application.platform == RuntimePlatform.OSXPlayer ||
                   Application.platform == RuntimePlatform.WindowsEditor ||
                   Application.platform == RuntimePlatform.OSXEditor ||
                   Application.platform == RuntimePlatform.WindowsPlayer;
        }

        /// <summary>
        /// return true if development in Unity Editor or  Standalone Player on Windows.
        /// </summary>
        /// <returns>bool, true if development in Unity Editor.</returns>
        public static bool IsWindowsUnityEditorOrPCPlayer()
        {
            return Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer;
        }

        /// <summary>
        /// return true if running on Android.
        /// </summary>
        /// <returns>bool, true if running on Android.</returns>
        public static bool IsAndroid()
        {
            return Application.platform == RuntimePlatform.Android;
        }

        /// <summary>
        /// return true if running on iOS.
        /// </summary>
        /// <returns>bool, true if running on iOS.</returns>
        public static bool IsIOS()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }

        /// <summary>
        /// return true if running on iOS Simulator.
        /// </summary>
        /// <returns>bool, true if running on iOS Simulator.</returns>
        public static bool IsIOSSimulator()
        {
            // Only the device name is checked, not the platform; any name containing "Simulator"
            // in this exact case gives true.
            return SystemInfo.deviceName.IndexOf("Simulator") != -1;
        }

        /// <summary>
        /// Dump environment for debugging.
        /// </summary>
        public static void DumpEnv()
        {
            // All four log lines are skipped when debug logging is off.
            if (MLog.isDebugLogEnabled())
            {
                MLog.df("Env platform={0}, deviceName={1}, deviceModel={2}, deviceType={3}, operatingSystem={4}, systemMemorySize={5}, deviceUniqueIdentifier={6}"
                        , Application.platform.ToString()
                        , SystemInfo.deviceName
                        , SystemInfo.deviceModel
                        , SystemInfo.deviceType
                        , SystemInfo.operatingSystem
                        , SystemInfo.systemMemorySize
                        , SystemInfo.deviceUniqueIdentifier);

                MLog.df("Env graphicsgraphicsDeviceName={0}, graphicsDeviceVendor={1}, graphicsDeviceVendorID={2}, graphicsDeviceVersion={3}"
                        , SystemInfo.graphicsDeviceName
                        , SystemInfo.graphicsDeviceVendor
                        , SystemInfo.graphicsDeviceVendorID
                        , SystemInfo.graphicsDeviceVersion);

                MLog.df("TimeZoneStandardName={0}, DaylightName={1}", TimeZone.CurrentTimeZone.StandardName, TimeZone.CurrentTimeZone.DaylightName);
                MLog.df("Screen Screen.height={0}, Screen.width={1}, dpi={2}, orientation={3}", Screen.height, Screen.width, Screen.dpi, Screen.orientation);
            }
        }

        /// <summary>
        /// Get DUID, use PlayerPrefs for UnityEditor or PC Player.
        /// </summary>
        /// <returns>string, DUID.</returns>
        public static string GetDUID()
        {
            // The ID is made once and kept in PlayerPrefs, so later runs on the same machine
            // report the same value until PlayerPrefs are cleared.
            if (IsUnityEditorOrPCPlayer())
            {
                String duid = PlayerPrefs.GetString("EDITOR_DUID_KEY_NAME");
                // PlayerPrefs.GetString gives an empty string for a missing key, so empty counts
                // as not yet made.
                if (string.IsNullOrEmpty(duid))
                {
                    duid = GetGUID();
                    PlayerPrefs.SetString("EDITOR_DUID_KEY_NAME", duid);
                    // Writing at once keeps the ID if the process ends before a normal quit;
                    // otherwise the next run would make a new one.
                    PlayerPrefs.Save();
                }
                return duid;
            }
            else
            {
                // Reaching this branch on a device build is a caller error; check
                // IsUnityEditorOrPCPlayer first.
                throw new Exception("Illegal state exception in development.");
            }
        }

        /// <summary>
        /// Get hashed device id, use PlayerPrefs for UnityEditor or PC Player.
        /// </summary>
        /// <returns>string, device id.</returns>
        public static string GetHashDeviceId()
        {
            if (IsUnityEditorOrPCPlayer())
            {
                String deviceId = PlayerPrefs.GetString("EDITOR_DEVICE_ID");
                if (string.IsNullOrEmpty(deviceId))
                {
                    // This hashes a fresh GUID, not the DUID, so the two stored IDs are unrelated
                    // to each other.
                    deviceId = SHA1Util.GetSHA1Hex(GetGUID());
                    PlayerPrefs.SetString("EDITOR_DEVICE_ID", deviceId);
                    PlayerPrefs.Save();
                }
                return deviceId;
            }
            else
            {
                throw new Exception("Illegal state exception in development.");
            }
        }


        /// <summary>
        /// Gets the GUID.
        /// </summary>
        /// <returns>GUID.</returns>
        public static string GetGUID()
        {
            // A new random value on every call, 36 characters: 32 hex digits split by four
            // hyphens.
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Execute a program.
        /// </summary>
        /// <param name="appPath">Path of the executive program.</param>
        /// <param name="args">Arguments of the program.</param>
        /// <param name="workingDir">Working dir of the executive program.</param>
        /// <returns>Standard output if success, null otherwise.</returns>
        public static String ExecCommand(String appPath, String args, String workingDir)
        {
            // Null means both "not a desktop build" and "failed", so callers cannot tell the two
            // apart.
            if (!IsUnityEditorOrPCPlayer())
            {
                return null;
            }
            ProcessStartInfo psi = new ProcessStartInfo();
            if (!string.IsNullOrEmpty(appPath))
            {
                psi.FileName = appPath;
            }
            else
            {
                MLog.e("ExecCommand failed: app is null.");
                return null;
            }
            // Empty arguments or working directory leave the defaults: no arguments and the
            // current directory.
            if (!string.IsNullOrEmpty(args))
            {
                psi.Arguments = args;
            }
            if (!string.IsNullOrEmpty(workingDir))
            {
                psi.WorkingDirectory = workingDir;
            }
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.RedirectStandardInput = false;
            // Redirecting the output streams needs UseShellExecute set to false; otherwise
            // Process.Start throws.
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            String stdout = null;
            try
            {
                // A missing or unstartable program throws here and ends in the catch below,
                // returning null.
                using Process proc = Process.Start(psi);
                // Standard error is read alongside standard output, so a child that fills either
                // pipe first does not block.
                Task<string> errorReading = proc.StandardError.ReadToEndAsync();
                string output = proc.StandardOutput.ReadToEnd();
                string errorOutput = errorReading.Result;
                MLog.i("STDOUT : " + output);
                MLog.i("STDERR : " + errorOutput);
                MLog.i("CURRENT DIR" + Directory.GetCurrentDirectory());
                proc.WaitForExit();
                // A nonzero exit gives null even when stdout had text; stderr is only logged,
                // never returned.
                if (proc.ExitCode != 0)
                {
                    MLog.e("ExecCommand failed: " + appPath + " " + args);
                    return null;
                }
                stdout = output;
                proc.Close();
            }
            catch (Exception e)
            {
                MLog.ex(e);
                return null;
            }
            return stdout;
        }
    }
}
