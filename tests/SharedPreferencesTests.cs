/*
 * Checks SharedPreferences storage. In the editor, values go through PlayerPrefs and can be read
 * back by a new instance under the same name. On a device, a saved value is visible to a fresh
 * instance. A Save that fails keeps its pending changes, so a later Save still writes them.
 */
using System.IO;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;
using UnityEngine;
using Xunit;

namespace Ixdalor.Tests
{
    public class SharedPreferencesTests : SdkTest
    {
        [Fact]
        public void InTheEditorValuesGoThroughPlayerPrefs()
        {
            SharedPreferences prefs = new SharedPreferences("game");
            prefs.SetInt("launches", 3);
            prefs.SetString("name", "hero");
            prefs.Save();

            // The PlayerPrefs key joins the SDK name, "-", the preference name and the key: here
            // the SDK name followed by "-gamelaunches".
            Assert.Equal(3, PlayerPrefs.GetInt(Const.SDKIxdalorName + "-gamelaunches"));
            SharedPreferences again = new SharedPreferences("game");
            Assert.Equal(3, again.GetInt("launches"));
            Assert.Equal("hero", again.GetString("name"));
        }

        [Fact]
        public void OnADeviceAFailedSaveKeepsItsChangesForTheNext()
        {
            Application.platform = RuntimePlatform.Android;
            SharedPreferences prefs = new SharedPreferences("device");
            prefs.SetInt("launches", 5);
            prefs.SetString("name", "hero");
            prefs.Save();
            Assert.Equal(5, new SharedPreferences("device").GetInt("launches"));
            Assert.Equal("hero", new SharedPreferences("device").GetString("name"));

            string dataPath = Application.persistentDataPath;
            prefs.SetInt("coins", 7);
            // A plain file named not-a-folder means no folder can be made beneath it, so this Save
            // fails. The data path is restored in finally so that later steps and tests use the
            // real folder.
            File.WriteAllText(Path.Combine(dataPath, "not-a-folder"), string.Empty);
            Application.persistentDataPath = Path.Combine(dataPath, "not-a-folder", "unwritable");
            try
            {
                prefs.Save();
            }
            finally
            {
                Application.persistentDataPath = dataPath;
            }
            // The failed save left coins unsaved, so a fresh instance reads the default 0.
            Assert.Equal(0, new SharedPreferences("device").GetInt("coins"));

            // Saving the same object again, now with a writable path, writes coins 7 without
            // SetInt being repeated, and launches keeps its earlier value.
            prefs.Save();
            Assert.Equal(7, new SharedPreferences("device").GetInt("coins"));
            Assert.Equal(5, new SharedPreferences("device").GetInt("launches"));
        }
    }
}
