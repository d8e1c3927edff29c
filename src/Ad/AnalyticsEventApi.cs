using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.SDK;

namespace Ixdalor.Ad
{
    /// <summary>
    /// Application Analytics Event
    /// </summary>
    [Serializable]
    public class AnalyticsEvent : AdEvent
    {
        /// <summary>
        /// The user ID.
        /// </summary>
        /// <value>The user ID.</value>
        [XmlElement("UserId")]
        public string UserId { get; set; }

        /// <summary>
        /// Get the payload that sent to the server along with this event.
        /// </summary>
        [XmlElement("Payload")]
        public SerializableHashtable Payload { get; internal set; }

        /// <summary>
        /// Get the request ID.
        /// </summary>
        [XmlElement("RequestId")]
        public string RequestId { get; internal set; }

        /// <summary>
        /// Parameterless constructor leaves Payload and RequestId unset, so ToDictionary on such an
        /// instance reports a null payload and request id until callers fill them in.
        /// </summary>
        internal AnalyticsEvent()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Ixdalor.Ad.AnalyticsEvent"/> class.
        /// </summary>
        /// <param name="eventId">Event type identifier</param>
        public AnalyticsEvent(string eventId) : base(eventId)
        {
            // Payload must exist before PutPayload is called, since PutPayload reads it without a
            // null check.
            Payload = new SerializableHashtable();
            // Each instance gets its own request id at construction, so the id stays fixed however
            // many times the event is turned into a dictionary.
            RequestId = generateUUID();
        }

        /// <summary>
        /// Puts the string value to the Payload.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public void PutPayload(string key, string value)
        {
            // Removing first turns Add into an overwrite; a repeated key keeps only the last value
            // instead of failing on a duplicate.
            if (Payload.ContainsKey(key))
            {
                Payload.Remove(key);
            }
            // Null values are stored as empty strings, so the payload never carries a null value.
            if (value == null)
            {
                value = string.Empty;
            }
            Payload.Add(key, value);
        }

        internal IDictionary<string, object> ToDictionary()
        {
            // Without a flag the event is reported as not a first launch, which sends "launched"
            // as "1".
            return ToDictionary(false);
        }

        internal IDictionary<string, object> ToDictionary(bool isFirstLaunch)
        {
            // Keys are sorted, so the fields come out in alphabetical order whatever order they
            // are listed in.
            Platform platform = Platform.Instance;
            // Default Fields
            SortedDictionary<string, object> properties = new SortedDictionary<string, object>
            {
                {"app_ver", platform.BundleVersion},
                {"app_id", platform.AppId},
                {"duid", platform.DUID},
                {"uiid", platform.UIID},
                {"bundle_id", platform.BundleId},
                {"sdk_type", platform.SDKType},
                {"sdk_ver", "0.4.1"},
                {"carrier", platform.Carrier},
                {"event_id", EventId},
                {"launched", isFirstLaunch ? "0" : "1"},
                {"client_ts", string.Empty + DateUtil.GetCurrentMilliseconds()},
                {"device", platform.DeviceModel},
                {"model", platform.Model},
                {"locale", platform.Locale},
                {"accept_lang", platform.AcceptLang},
                {"tz", platform.TimeZone},
                {"os", Runtime.IsIOS() ? "I" : "A"},
                {"os_ver", platform.OSVer},
                {"src_type", isPlatformSourced() ? "PC" : "GC"},
                {"uid", UserId},
                {"req_id", RequestId},
                {"payload", Payload},
                {"idfa", platform.IDFA},
            };
            return properties;
        }

        /// <summary>
        /// Generates the UUID.
        /// </summary>
        /// <returns>The UUID.</returns>
        protected string generateUUID()
        {
            return Runtime.GetGUID();
        }

        /// <summary>
        /// Determine whether the event is sourced by the platform. This method
        /// should be overridden by LAUNCH and RESUME events, which are sourced
        /// by platform rather than AdSDK.
        /// </summary>
        /// <returns>True if event sourced by platform.</returns>
        protected virtual bool isPlatformSourced()
        {
            // Only LaunchEvent and ResumeEvent override this, so they alone report src_type "PC";
            // all other events report "GC".
            return false;
        }

        /// <summary>
        /// Returns the device and app fields filled in, with the per-event fields blanked to empty
        /// strings and an empty payload.
        /// </summary>
        internal static IDictionary GetDefaultAnalyticsFields()
        {
            // Parameterless constructor is used because no event id or request id is wanted here;
            // the blanking below overwrites them.
            AnalyticsEvent ae = new AnalyticsEvent();
            // The cast relies on the SortedDictionary returned by ToDictionary also implementing
            // the non-generic IDictionary.
            IDictionary properties = ae.ToDictionary() as IDictionary;
            DicUtil.AddStr(properties, "src_type", string.Empty);
            DicUtil.AddStr(properties, "req_id", string.Empty);
            DicUtil.AddStr(properties, "event_id", string.Empty);
            DicUtil.AddStr(properties, "launched", string.Empty);
            DicUtil.AddStr(properties, "uid", string.Empty);
            DicUtil.AddObj(properties, "payload", new Hashtable());
            return properties;
        }
    }

    /// <summary>
    /// Application Event send to server when an ad is clicked.
    /// </summary>
    [Serializable]
    public class ClickEvent : AnalyticsEvent
    {
        /// <summary>
        /// Get the response data
        /// </summary>
        [XmlElement("ResponseData")]
        public SerializableHashtable ResponseData { get; internal set; }

        internal ClickEvent()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Ixdalor.Ad.ClickEvent"/> class.
        /// </summary>
        /// <param name="data">Ad data</param>
        public ClickEvent(AdData data) : base("_CLICK")
        {
            // ResponseData comes straight from the ad data and may be whatever that holds,
            // including null.
            ResponseData = data.responseData;
        }

        internal string GetValue(string key)
        {
            // Missing keys yield an empty string rather than null.
            return DicUtil.GetStr(ResponseData, key, string.Empty);
        }
    }

    /// <summary>
    /// Application Event send to server when it is launched from background
    /// or recently finished.
    /// </summary>
    [Serializable]
    public class LaunchEvent : AnalyticsEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ixdalor.Ad.LaunchEvent"/> class.
        /// </summary>
        public LaunchEvent() : base("_LAUNCH")
        {
        }

        protected override bool isPlatformSourced()
        {
            return true;
        }
    }

    /// <summary>
    /// Application Event send to server when it is resumed from background.
    /// </summary>
    [Serializable]
    public class ResumeEvent : AnalyticsEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ixdalor.Ad.ResumeEvent"/> class.
        /// </summary>
        public ResumeEvent() : base("_RESUME")
        {
        }

        protected override bool isPlatformSourced()
        {
            return true;
        }
    }

    /// <summary>
    /// Application Event which does not record any specific behavior of the
    /// Application.
    /// </summary>
    [Serializable]
    public class CustomEvent : AnalyticsEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ixdalor.Ad.CustomEvent"/> class with a
        /// custom evnet type identifier.
        /// </summary>
        /// <param name="eventId">Event type identifier</param>
        public CustomEvent(string eventId) : base(eventId)
        {
        }
    }
}
