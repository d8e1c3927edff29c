/*
 * Checks the SDK helpers: AppConfig saving and reloading through a Resources asset, XML files kept
 * in the data folder and in assets, editor device ids, running external programs, the environment
 * dump controlled by debug logging, editor handling of bridge commands, and the mock dialog's
 * drawing.
 */
using System;
using System.Threading.Tasks;
using Ixdalor.Core.Base.Bridge;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Ui.Mock;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.SDK;
using UnityEngine;
using Xunit;

namespace Ixdalor.Tests
{
    /// <summary>
    /// Plain payload with public fields for the XML round trip.
    /// </summary>
    public class Sample
    {
        public string Title;
        public int Count;
    }

    public class UtilTests : SdkTest
    {
        [Fact]
        public void AppConfigSaveWritesTheAssetThatReLoadReads()
        {
            AppConfig.Save("app-2", "production", "dmVyaWZpZXI=", 0, 1);
            AppConfig config = AppConfig.ReLoad();

            Assert.Equal("app-2", config.appId);
            Assert.Equal("production", config.serverType);
            Assert.Equal("dmVyaWZpZXI=", config.verifier);
            Assert.Equal(0, config.useIDFA);
            // Load after ReLoad hands back that same instance.
            Assert.Same(config, AppConfig.Load());
        }

        [Fact]
        public void XmlFilesRoundTripWithoutErrors()
        {
            (string output, string errors) = Capture(() =>
            {
                SerializeXmlUtil.Save(new Sample { Title = "data", Count = 2 });
                // The asset path is relative to a Resources folder without an extension. SdkTest
                // created Assets/Ixdalor/Resources/Settings, so Resources.Load can find it.
                SerializeXmlUtil.SaveToAssets("Settings/sample", new Sample { Title = "asset", Count = 3 });
            });
            Assert.Equal(string.Empty, errors);
            Assert.Contains("save ", output);

            // The file saved without a name is loaded by the class name "Sample". Names that were
            // never saved give null rather than an error.
            Sample data = (Sample)SerializeXmlUtil.Load("Sample", typeof(Sample));
            Sample asset = (Sample)SerializeXmlUtil.LoadFromAssets("Settings/sample", typeof(Sample));
            Assert.Equal(("data", 2), (data.Title, data.Count));
            Assert.Equal(("asset", 3), (asset.Title, asset.Count));
            Assert.Null(SerializeXmlUtil.Load("Missing", typeof(Sample)));
            Assert.Null(SerializeXmlUtil.LoadFromAssets("Settings/missing", typeof(Sample)));
        }

        [Fact]
        public void EditorIdsLastAndDevicesHaveNone()
        {
            string duid = Runtime.GetDUID();
            Assert.Equal(duid, Runtime.GetDUID());
            Assert.Equal(duid, PlayerPrefs.GetString("EDITOR_DUID_KEY_NAME"));
            // The hashed id is 40 lowercase hex characters, and GetGUID returns a new value on
            // each call.
            Assert.Matches("^[0-9a-f]{40}$", Runtime.GetHashDeviceId());
            Assert.NotEqual(Runtime.GetGUID(), Runtime.GetGUID());

            Application.platform = RuntimePlatform.Android;
            // These editor ids are not available on a device and throw a plain Exception there.
            Assert.Throws<Exception>(() => Runtime.GetDUID());
            Assert.Throws<Exception>(() => Runtime.GetHashDeviceId());
        }

        [Fact]
        public void ExecCommandGivesTheOutputOfASucceedingProgramOnly()
        {
            Capture(() =>
            {
                Assert.Equal("hello\n", Runtime.ExecCommand("echo", "hello", null));
                // The program writes 100000 bytes to standard error before echoing to standard
                // output. It runs as a task with a 30-second limit, so a hang fails the test
                // instead of blocking it, and only the standard output text is returned.
                Task<string> loud = Task.Run(() => Runtime.ExecCommand("sh", "-c \"yes | head -c 100000 >&2; echo done\"", null));
                Assert.True(loud.Wait(TimeSpan.FromSeconds(30)));
                Assert.Equal("done\n", loud.Result);
                // A nonzero exit, a program that does not exist, a null command and a device
                // platform each give null.
                Assert.Null(Runtime.ExecCommand("false", null, null));
                Assert.Null(Runtime.ExecCommand("no-such-program", null, null));
                Assert.Null(Runtime.ExecCommand(null, null, null));
                Application.platform = RuntimePlatform.Android;
                Assert.Null(Runtime.ExecCommand("echo", "hello", null));
            });
        }

        [Fact]
        public void DumpEnvWritesOnlyWhileDebugLoggingIsOn()
        {
            try
            {
                MLog.setDebugLogEnabled(false);
                Assert.Equal(string.Empty, Capture(Runtime.DumpEnv).Item1);
                MLog.setDebugLogEnabled(true);
                // The dump is written only while debug logging is on and names the platform.
                // Logging is switched off again in finally so that later tests stay quiet.
                Assert.Contains("Env platform=OSXEditor", Capture(Runtime.DumpEnv).Item1);
            }
            finally
            {
                MLog.setDebugLogEnabled(false);
            }
        }

        [Fact]
        public void CommandIsAnsweredByItsEditorHandler()
        {
            Command command = new Command("Echo");
            command.AddParam("level", 3);
            // The handler receives the parameters as JSON, here {"level":3}, and Execute returns
            // whatever the handler returns. With no handler, the result has code 0 and a null
            // value.
            command.ExecuteInEditor += json => new CommandResult { retCode = 2, retValue = json };
            CommandResult result = command.Execute("Method");
            Assert.Equal(2, result.retCode);
            Assert.Equal("{\"level\":3}", result.retValue);

            CommandResult unanswered = new Command("Echo").Execute();
            Assert.Equal(0, unanswered.retCode);
            Assert.Null(unanswered.retValue);

            Application.platform = RuntimePlatform.Android;
            // On a device, an unknown command comes back with a nonzero code.
            Assert.NotEqual(0, new Command("Unknown").Execute().retCode);
        }

        [Fact]
        public void MockDialogDrawsTheMessageInTheMiddle()
        {
            MockDialog.ShowDialog("Check the settings", 400, 100, Color.red);
            string output = Capture(Host.RunFrame).Item1;
            // A 400 by 100 box at x 760 and y 490 is centred on a 1920 by 1080 screen: (1920 -
            // 400) / 2 = 760 and (1080 - 100) / 2 = 490. The red colour shows as RGBA(1, 0, 0, 1),
            // and an OK button is drawn as well.
            Assert.Contains("GUI.Box (x:760, y:490, width:400, height:100) RGBA(1.000, 0.000, 0.000, 1.000): Check the settings", output);
            Assert.Contains(": OK", output);
        }
    }
}
