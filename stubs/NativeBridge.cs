// Stand-in for the device's native side of the SDK (its Java bridge class on Android): answers the
// SDK's commands from this machine and the running program, and keeps its ids and preferences in
// files under Application.persistentDataPath, as the native store on a phone would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.ixdalor.sdk.unity
{
    /// <summary>
    /// The bridge class that Command calls through AndroidJavaClass.
    /// </summary>
    public static class CommandBridge
    {
        private static readonly Dictionary<string, JObject> cookiesByDomain = new Dictionary<string, JObject>();

        /// <summary>
        /// Runs the command name (method, where it has one) with its parameters as JSON, and gives
        /// a JSON answer holding retCode and retValue.
        /// </summary>
        public static string execute(string name, string method, string json)
        {
            JObject param = JObject.Parse(json);
            switch (name)
            {
                case "SDKInitialize":
                    return Answer(0, Initialize((int)param["useAdvertisingID"]));
                case "Preferences":
                    return Preferences(method, (string)param["preferenceName"], param["updateParams"] as JObject);
                case "WebViewCookie":
                    string domain = (string)param["domain"];
                    if (!cookiesByDomain.ContainsKey(domain))
                    {
                        cookiesByDomain[domain] = new JObject();
                    }
                    cookiesByDomain[domain].Merge(param["cookies"]);
                    return Answer(0, null);
                default:
                    return Answer(1, "unknown command " + name);
            }
        }

        private static string Initialize(int useAdvertisingID)
        {
            string idsFile = Path.Combine(Application.persistentDataPath, "native_sdk_ids.json");
            JObject ids = File.Exists(idsFile) ? JObject.Parse(File.ReadAllText(idsFile)) : new JObject();
            foreach (string key in new[] { "duid", "sdkDuid", "uiid", "advertisingId" })
            {
                if (ids[key] == null)
                {
                    ids[key] = Guid.NewGuid().ToString();
                }
            }
            File.WriteAllText(idsFile, ids.ToString());
            AssemblyName program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
            string culture = CultureInfo.CurrentCulture.Name;
            return JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "duid", ids["duid"] },
                { "sdkDuid", ids["sdkDuid"] },
                { "uiid", ids["uiid"] },
                { "idfa", useAdvertisingID == 1 ? ids["advertisingId"] : string.Empty },
                { "bundleId", program.Name },
                { "bundleVersion", program.Version.ToString() },
                { "carrier", string.Empty },
                { "locale", culture.Replace('-', '_') },
                { "acceptLang", culture.ToLowerInvariant() },
                { "timeZone", TimeZoneInfo.Local.Id },
                { "deviceModel", SystemInfo.deviceModel },
                { "model", SystemInfo.deviceName },
                { "osVer", Environment.OSVersion.Version.ToString() },
                { "deviceFamily", SystemInfo.deviceType },
            });
        }

        private static string Preferences(string method, string preferenceName, JObject updateParams)
        {
            string file = Path.Combine(Application.persistentDataPath, "native_prefs_" + preferenceName + ".json");
            try
            {
                JObject stored = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
                if (method == "GetPreference")
                {
                    return Answer(0, stored.ToString(Formatting.None));
                }
                if (method == "SavePreference")
                {
                    stored.Merge(updateParams);
                    File.WriteAllText(file, stored.ToString());
                    return Answer(0, null);
                }
                return Answer(1, "unknown method " + method);
            }
            catch (Exception e)
            {
                return Answer(1, e.Message);
            }
        }

        private static string Answer(int retCode, string retValue)
        {
            return JsonConvert.SerializeObject(new Dictionary<string, object> { { "retCode", retCode }, { "retValue", retValue } });
        }
    }
}
