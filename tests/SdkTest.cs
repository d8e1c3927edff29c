using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Ixdalor.Core.SDK;
using UnityEngine;
using Xunit;

// The tests share the stand-in's platform, folders and the current folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixdalor.Tests
{
    /// <summary>
    /// Runs each test as a game in the editor with valid settings, in a temporary project folder.
    /// </summary>
    public abstract class SdkTest : IDisposable
    {
        public const string Secret = "consumer-secret";

        [ModuleInitializer]
        internal static void UseTemporaryFolders()
        {
            string root = Directory.CreateTempSubdirectory("ixdalor-tests").FullName;
            Directory.SetCurrentDirectory(root);
            Directory.CreateDirectory("Assets/Ixdalor/Resources/Settings");
            Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(root, "data")).FullName;
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(root, true);
        }

        protected SdkTest()
        {
            Application.platform = RuntimePlatform.OSXEditor;
            Platform.initialized = false;
            SaveSettings("sandbox", Convert.ToBase64String(Encoding.UTF8.GetBytes(Secret)));
        }

        public void Dispose()
        {
            Application.platform = RuntimePlatform.OSXEditor;
            Platform.initialized = false;
        }

        protected static void SaveSettings(string serverType, string verifier)
        {
            AppConfig.Save("app-1", serverType, verifier, 1, 1);
        }

        /// <summary>
        /// What the action writes to the console: standard output, then standard error.
        /// </summary>
        protected static (string, string) Capture(Action action)
        {
            TextWriter stdout = Console.Out, stderr = Console.Error;
            StringWriter outWriter = new StringWriter(), errWriter = new StringWriter();
            Console.SetOut(outWriter);
            Console.SetError(errWriter);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(stdout);
                Console.SetError(stderr);
            }
            return (outWriter.ToString(), errWriter.ToString());
        }
    }
}
