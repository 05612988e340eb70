using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

// Forms are built by more than one test class: under Mono they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GaltarixPrinolorImportConnector.Tests
{
    /// <summary>
    /// Points the configuration tool's (AEFI brand) data folder at a fresh temp folder through the
    /// brand's registry key, with the message header schema the brand provider loads, before the
    /// brand provider is first created.
    /// </summary>
    internal static class TestData
    {
        private const string BrandKey = @"SOFTWARE\Galtarix\GARDANIX-ED\KCPlugIn\";
        private static readonly object _lock = new object();
        private static string _folder;

        public static string Folder
        {
            get
            {
                lock (_lock)
                {
                    if (_folder == null)
                    {
                        _folder = Path.Combine(Path.GetTempPath(), "kcplugin-tests-" + Guid.NewGuid().ToString("N"));
                        Directory.CreateDirectory(_folder);
                        string schema = Path.Combine(Path.GetDirectoryName(typeof(TestData).Assembly.Location), "MessageHeader.xsd");
                        File.Copy(schema, Path.Combine(_folder, "MessageHeader.xsd"));
                        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(BrandKey))
                        {
                            key.SetValue("DataPath", _folder);
                        }
                        // The capture system's install key, which the plug-in reads to find the
                        // capture binaries (the stand-ins next to the tests).
                        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Galtarix Image Products\Ascent Capture\3.0"))
                        {
                            key.SetValue("ExePath", Path.GetDirectoryName(typeof(TestData).Assembly.Location));
                        }
                    }
                    return _folder;
                }
            }
        }
    }
}
