/*
 * Turns objects into XML files and back with XmlSerializer, in two separate places: the Ixdalor
 * Resources folder inside the project, and Unity's persistent data folder. Asset reads and writes
 * share one lock and data-folder reads and writes share another, so calls in the same place run
 * one at a time while the two places never block each other. Loads return null when the file is
 * missing or cannot be read. Saving to assets passes errors on to the caller, while saving to the
 * data folder only logs them.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;

using UnityEngine;

namespace Ixdalor.Core.Base.Util {
    /// <summary>
    /// This class was used to serialize objects that come from XML
    /// </summary>
    public class SerializeXmlUtil {

        private const string SUFFIX = ".xml";

        /// <summary>
        /// Relative path, so a write lands under the process's current directory, which is expected
        /// to be the project root; fixed once at type initialization.
        /// </summary>
        private static string ASSETS_PATH = GetPath("Assets/Ixdalor/Resources/");

        private static string DATA_PATH = UnityEngine.Application.persistentDataPath;

        private static readonly object assetsSyncLock = new object();
        private static readonly object dataSyncLock   = new object();

        /// <summary>
        /// Load from assets
        /// </summary>
        /// <param name="name">name of the XML</param>
        /// <param name="type">Type this XML serialization targeted</param>
        /// <returns>object of the target type loaded from this XML</returns>
        public static object LoadFromAssets(String name, Type type) {
            // Resources.Load takes the name without an extension, so the name given to
            // SaveToAssets, which appends .xml, addresses the same asset here.
            lock (assetsSyncLock) {
                try {
                    TextAsset ta = UnityEngine.Resources.Load(name) as TextAsset;
                    // A missing asset and a non-text asset both arrive here as null.
                    if (ta == null) {
                        MLog.ifo("{0} dose not exists.", name);
                        return null;
                    }
                    if (MLog.isDebugLogEnabled()) {
                        MLog.d(ta.text);
                    }
                    XmlSerializer xmlSerializer = new XmlSerializer(type);
                    // Reads the asset's raw bytes rather than its text, so the XML declaration's
                    // encoding governs the parse.
                    using (Stream myFileStream = new MemoryStream(ta.bytes)) {
                        return xmlSerializer.Deserialize(myFileStream);
                    }
                } catch (Exception e) {
                    MLog.e("Unable to load from " + name);
                    MLog.ex(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Write file to assets
        /// </summary>
        /// <param name="name">the name of the file</param>
        /// <param name="obj">the object to be serialized and written</param>
        public static void SaveToAssets(String name, object obj) {
            lock (assetsSyncLock) {
                try {
                    // A name such as "Config" becomes "Assets/Ixdalor/Resources/Config.xml", or
                    // the same path with backslashes in the Windows editor.
                    string fileName = ASSETS_PATH + name + SUFFIX;
                    // FileMode.Create replaces any existing file of that name.
                    using (FileStream fs = new FileStream(fileName, FileMode.Create)) {
                        StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                        // The serializer uses the object's runtime type; a null obj throws, which is
                        // logged and passed on to the caller.
                        XmlSerializer formatter = new XmlSerializer(obj.GetType());
                        formatter.Serialize(sw, obj);
                        sw.Close();
                        fs.Close();
                    }
                } catch (Exception e) {
                    MLog.e("Unable to write to " + name);
                    MLog.ex(e);
                    // Rethrown after logging, so callers learn when an asset write fails.
                    throw;
                }
            }
        }

        /// <summary>
        /// Load from disk
        /// </summary>
        public static object Load(String name, Type type) {
            lock (dataSyncLock) {
                try {
                    // Path.Combine supplies the separator that the persistent data path lacks;
                    // "Save" becomes "<persistentDataPath>/Save.xml".
                    string fileName = Path.Combine(DATA_PATH, name + SUFFIX);
                    // A file that was never saved is not an error here; callers get null, the same
                    // as when reading fails.
                    if (!File.Exists(fileName)) {
                        MLog.ifo("{0} dose not exists.", name);
                        return null;
                    }
                    XmlSerializer xmlSerializer = new XmlSerializer(type);
                    using (FileStream myFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                        object obj = xmlSerializer.Deserialize(myFileStream);
                        myFileStream.Close();
                        MLog.ifo("Load {0}.", fileName);
                        return obj;
                    }
                } catch (Exception e) {
                    MLog.e("Unable to read from " + name);
                    MLog.ex(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Save to disk
        /// </summary>
        public static void Save(object obj) {
            // The file is named after the runtime type's short name, so an object of class
            // Settings is stored as Settings.xml, and two types with the same short name share one
            // file.
            Save(obj.GetType().Name, obj);
        }

        /// <summary>
        /// Save to disk
        /// </summary>
        public static void Save(String name, object obj) {
            lock (dataSyncLock) {
                try {
                    string fileName = Path.Combine(DATA_PATH, name + SUFFIX);
                    using (FileStream fs = new FileStream(fileName, FileMode.Create)) {
                        StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                        XmlSerializer formatter = new XmlSerializer(obj.GetType());
                        formatter.Serialize(sw, obj);
                        sw.Close();
                        fs.Close();
                        MLog.ifo("save {0}.", fileName);
                    }
                } catch (Exception e) {
                    MLog.e("Unable to save to " + name);
                    // The exception is not rethrown, so the caller cannot tell a failed save from
                    // a successful one.
                    MLog.ex(e);
                }
            }
        }

        private static string GetPath(String path) {
            // Only the Windows editor gets backslashes; for example, "Assets/Ixdalor/Resources/"
            // becomes "Assets\Ixdalor\Resources\". Every other platform keeps forward slashes.
            if (Application.platform == RuntimePlatform.WindowsEditor) {
                path = path.Replace("/", "\\");
            }
            return path;
        }
    }
}
