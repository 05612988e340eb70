using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Provides a resolver for the config client binaries. 
    /// </summary>
    public class GARDANIXBinaryResolver
    {
        #region constants and variables
        /// <summary>
        /// Registry key path to the ascent capture runtime environment.
        /// </summary>
        public const string cm_strAscentCaptureKey = "Software\\Galtarix Image Products\\Ascent Capture";
        /// <summary>
        ///  Registry value.
        /// </summary>
        public const string cm_strTypeLibPathStringValue = "ExePath";
        /// <summary>
        /// Path to the license client binaries.
        /// </summary>
        private static string m_strTypeLibPath = null;
        #endregion

        #region private event handlers
        /// <summary>
        /// Called by the runtime for each assembly it cannot resolve. For a request named "A,
        /// Version=..., Culture=neutral" it probes only "&lt;path&gt;\A.dll". Returning null lets
        /// the load fail as usual.
        /// </summary>
        private static Assembly MyResolveEventHandler(Object sender, ResolveEventArgs args)
        {
            LogRegistry.GetLoggerInstance().LogInfo(typeof(GARDANIXBinaryResolver), "Loading dll:" + args.Name);
            // Split name on comma
            String[] argsSplit = args.Name.Split(new Char[] { ',' });

            // Concat first part (Assembly name) with DLL and application
            // main dir (m_strTypeLibPath) from registry. Assembly name and dll name
            // must be identical.
            String dllName = m_strTypeLibPath + @"\" + argsSplit[0] + ".dll";
            if (System.IO.File.Exists(dllName))
            {
                // normal
                return Assembly.LoadFrom(dllName);
            }
            return null;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Proceed the initialization of the assembly loading. Have to be called before the first using of any WCF proxy.
        /// </summary>
        public static void InitializeAssemblyLoader()
        {
            try
            {
                // A missing key or value, or no subkeys, throws here and is caught below. The
                // handler is then never registered.
                using (RegistryKey nmspace = Registry.LocalMachine.OpenSubKey(cm_strAscentCaptureKey))
                {
                    String[] subKeys = nmspace.GetSubKeyNames();
                    //First child entry is the newest version.
                    using (RegistryKey subKey = nmspace.OpenSubKey(subKeys[0]))
                    {
                        m_strTypeLibPath = (String)subKey.GetValue(cm_strTypeLibPathStringValue);
                    }
                }
                // Event handler is beeing set up. 
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);
            }
            catch (Exception ex)
            {
                // After this error only default assembly probing applies.
                MessageBox.Show("Exception occured while loading event based dll.", BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogRegistry.GetLoggerInstance().LogInfo(typeof(GARDANIXBinaryResolver), "Exception occured while loading event based dll. " + ex.ToString());
            }
        }
        #endregion
    }
}
