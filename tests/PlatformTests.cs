/*
 * Checks Platform startup. In the editor, Initialize fills the ids, the language, the SDK type,
 * the user agent, the cookies and the Session consumer pair from the saved settings. A bad
 * verifier leaves Platform uninitialized, and on sandbox it draws a dialog on the next frame. Once
 * the settings are corrected, the next Instance access starts Platform again. On a device, the
 * fields come from the reply to the native SDKInitialize command.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using com.ixdalor.sdk.unity;
using Ixdalor.Ad;
using Ixdalor.Core.Base.Net;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.SDK;
using UnityEngine;
using Xunit;

namespace Ixdalor.Tests
{
    public class PlatformTests : SdkTest
    {
        [Fact]
        public void StartInTheEditorFillsTheFieldsCookiesAndConsumer()
        {
            Platform.Initialize();
            Platform platform = Platform.Instance;

            Assert.True(Platform.initialized);
            Assert.Equal("app-1", platform.AppId);
            Assert.Equal(ServerConfig.ServerType.sandbox, platform.CurrentServerType);
            Assert.False(platform.IsProduction());
            // Editor ids come straight from Runtime, so they match these direct calls.
            Assert.Equal(Runtime.GetDUID(), platform.DUID);
            Assert.Equal(Runtime.GetHashDeviceId(), platform.SdkDuid);
            Assert.Equal("ja-jp", platform.AcceptLang);
            Assert.Equal("ixdalor-unity-android", platform.SDKType);
            // The user agent is the SDK type followed by a slash and the SDK version.
            Assert.Equal(platform.SDKType + "/0.4.1", HttpClient.DefaultUserAgent);
            Assert.Equal(platform.SDKType, platform.SDKCookies["SP_AD_SDK_TYPE"]);
            Assert.Equal("." + URLConfig.SP_WEB_BASE_DOMAIN, platform.SDKCookieDomain);
            // The key is "sdk_app_id:" plus the app id, and the secret is the Base-64 verifier
            // that SdkTest saved, decoded.
            Assert.Equal("sdk_app_id:app-1", Session.Instance.ConsumerKey);
            Assert.Equal(Secret, Session.Instance.ConsumerSecret);
        }

        /// <summary>
        /// An empty verifier is reported as not found, and a verifier that is not Base-64 as a
        /// Base-64 error. Each message must appear on standard error and inside a GUI.Box line.
        /// </summary>
        [Theory]
        [InlineData("", "Verifier is not found")]
        [InlineData("not base64!", "Base-64")]
        public void BadSettingIsReportedInADialogAndAFixedOneIsTakenOnTheNextAccess(string verifier, string message)
        {
            SaveSettings("sandbox", verifier);
            (string output, string errors) = Capture(() =>
            {
                Platform.Initialize();
                // The dialog reaches the output only when a frame is drawn, so the frame runs
                // inside the same capture, after Initialize.
                Host.RunFrame();
            });
            Assert.False(Platform.initialized);
            Assert.Contains(message, errors);
            Assert.Matches("GUI.Box .*: .*" + Regex.Escape(message), output);

            // No Initialize call follows the fix: reading Platform.Instance on the next line is
            // enough to bring initialized to true.
            SaveSettings("sandbox", "c2VjcmV0");
            Assert.Equal("app-1", Platform.Instance.AppId);
            Assert.True(Platform.initialized);
            Assert.Equal("secret", Session.Instance.ConsumerSecret);
        }

        [Fact]
        public void BadSettingInProductionShowsNoDialog()
        {
            SaveSettings("production", "not base64!");
            // This counts the GUI.Box lines drawn in one frame. Equal counts before and after
            // Initialize show that production adds no dialog, even though the server type is still
            // read as production.
            int Boxes() => Regex.Matches(Capture(Host.RunFrame).Item1, "GUI.Box").Count;
            int before = Boxes();
            Capture(Platform.Initialize);
            Assert.False(Platform.initialized);
            Assert.Equal(ServerConfig.ServerType.production, Platform.Instance.CurrentServerType);
            Assert.Equal(before, Boxes());
        }

        /// <summary>
        /// Matching is case-sensitive and by name only: "Production" and the number "2" both give
        /// invalid.
        /// </summary>
        [Theory]
        [InlineData("production", ServerConfig.ServerType.production)]
        [InlineData("Production", ServerConfig.ServerType.invalid)]
        [InlineData("2", ServerConfig.ServerType.invalid)]
        public void ServerTypeIsTheMemberTheSettingNames(string serverType, ServerConfig.ServerType expected)
        {
            Assert.Equal(expected, ServerConfig.getEnvironmentFromString(serverType));
        }

        [Theory]
        [InlineData(RuntimePlatform.Android, "-android")]
        [InlineData(RuntimePlatform.IPhonePlayer, "-ios")]
        public void StartOnADeviceTakesTheNativeReply(RuntimePlatform device, string sdkTypeEnd)
        {
            // The device platform is set before Instance is first read, so startup goes through
            // the native bridge. The test sends the same SDKInitialize command itself to get a
            // reply to compare against. That reply is JSON whose retValue is a JSON string, hence
            // the two Deserialize calls.
            Application.platform = device;
            Platform platform = Platform.Instance;
            Dictionary<string, object> reply = JSONUtil.Deserialize((string)JSONUtil.Deserialize(CommandBridge.execute("SDKInitialize", null, "{\"useAdvertisingID\":1}"))["retValue"]);

            Assert.True(Platform.initialized);
            Assert.EndsWith(sdkTypeEnd, platform.SDKType);
            Assert.Equal(reply["duid"], platform.DUID);
            Assert.Equal(reply["idfa"], platform.IDFA);
            // The request asks for the advertising id with useAdvertisingID 1, so the IDFA must
            // not be empty.
            Assert.NotEqual(string.Empty, platform.IDFA);
            Assert.Equal(reply["bundleId"], platform.BundleId);
            Assert.Equal(reply["timeZone"], platform.TimeZone);
            Assert.Equal(reply["osVer"], platform.OSVer);

            IDictionary<string, object> record = new LaunchEvent().ToDictionary();
            Assert.Equal(platform.SDKType, record["sdk_type"]);
            Assert.Equal(reply["duid"], record["duid"]);
            Assert.Equal(reply["bundleVersion"], record["app_ver"]);
            // Only iOS records os "I" and a uiid, and adds a cookie holding the device model.
            if (device == RuntimePlatform.IPhonePlayer)
            {
                Assert.Equal("I", record["os"]);
                Assert.Equal(reply["uiid"], record["uiid"]);
                Assert.Equal(SystemInfo.deviceModel, platform.SDKCookies["SP_SDK_IOS_MODEL_NAME"]);
            }
        }
    }
}
