/*
 * Checks how analytics events become dictionary records. A custom event's own fields and payload
 * are merged with device and app fields read from Platform.Instance. The default field set keeps
 * the app and device ids but blanks every event field. A click event reads its values from an ad
 * response. Each test runs under SdkTest's editor setup with app id "app-1".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ixdalor.Ad;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.SDK;
using Xunit;

namespace Ixdalor.Tests
{
    public class AnalyticsEventTests : SdkTest
    {
        [Fact]
        public void RecordCarriesTheEventAndTheDevice()
        {
            CustomEvent custom = new CustomEvent("_LEVEL_UP") { UserId = "user-7" };
            custom.PutPayload("level", "3");
            // Putting null for a key that is already set replaces the earlier "3", and the record
            // then holds an empty string for it.
            custom.PutPayload("level", null);
            // This is read before ToDictionary, so the record's client_ts, a millisecond count
            // kept as a string, must fall between this value and a second reading taken
            // afterwards.
            long before = DateUtil.GetCurrentMilliseconds();

            IDictionary<string, object> record = custom.ToDictionary();

            Platform platform = Platform.Instance;
            Assert.Equal("_LEVEL_UP", record["event_id"]);
            Assert.Equal("user-7", record["uid"]);
            Assert.Equal(custom.RequestId, record["req_id"]);
            Assert.Equal(string.Empty, ((Hashtable)record["payload"])["level"]);
            // A custom event records source "GC" and launched "1", while the launch and resume
            // events below record "PC".
            Assert.Equal("GC", record["src_type"]);
            Assert.Equal("1", record["launched"]);
            Assert.Equal("A", record["os"]);
            Assert.Equal("app-1", record["app_id"]);
            Assert.Equal(platform.DUID, record["duid"]);
            Assert.InRange(long.Parse((string)record["client_ts"]), before, DateUtil.GetCurrentMilliseconds());

            // With the true argument, the launch event records launched "0" rather than "1".
            IDictionary<string, object> launch = new LaunchEvent().ToDictionary(true);
            Assert.Equal("PC", launch["src_type"]);
            Assert.Equal("0", launch["launched"]);
            Assert.Equal("PC", new ResumeEvent().ToDictionary()["src_type"]);
        }

        [Fact]
        public void DefaultFieldsKeepTheDeviceAndBlankTheEvent()
        {
            IDictionary fields = AnalyticsEvent.GetDefaultAnalyticsFields();

            Assert.Equal("app-1", fields["app_id"]);
            Assert.Equal(Platform.Instance.DUID, fields["duid"]);
            foreach (string key in new[] { "src_type", "req_id", "event_id", "launched", "uid" })
            {
                Assert.Equal(string.Empty, fields[key]);
            }
            // The payload is present but empty, not missing.
            Assert.Empty((Hashtable)fields["payload"]);
        }

        [Fact]
        public void ClickEventReadsTheAdsResponse()
        {
            // The slot is stored as a long, and GetValue hands it back as the string "4". A
            // missing key, or an AdData with no response, gives an empty string.
            SerializableHashtable response = new SerializableHashtable { { "ad_id", "ad-9" }, { "slot", 4L } };
            ClickEvent click = new ClickEvent(new AdData { responseData = response });

            Assert.Equal("_CLICK", click.EventId);
            Assert.Equal("ad-9", click.GetValue("ad_id"));
            Assert.Equal("4", click.GetValue("slot"));
            Assert.Equal(string.Empty, click.GetValue("missing"));
            Assert.Equal(string.Empty, new ClickEvent(new AdData()).GetValue("ad_id"));
        }
    }
}
