/*
 * Adds or removes a Visual Studio toolbox tab for a control assembly during setup, and installer
 * tools pick it up because of RunInstallerAttribute(true). Install and Uninstall both read the
 * "Cmd" parameter and dispatch on it. The "AssemblyName" and "Version" parameters give the
 * assembly path, the tab name and which IDE automation ProgID to start. ToolboxInstaller creates a
 * new IDE instance through COM, finds or creates the tab, and then in a finally block closes the
 * solution, quits the IDE and releases it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;
using System.Reflection;
using System.Threading;
using System.Runtime.InteropServices;
using System.Configuration.Install;
using EnvDTE;
using EnvDTE80;


namespace Aspose.Installer
{
	[RunInstallerAttribute(true)]
	public class ToolboxRegistrationInstaller : System.Configuration.Install.Installer
	{
		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);
			// What happens depends only on the "Cmd" value, not on whether Install or Uninstall
			// was called, so one installer class serves both setup steps.
			run();
		}
		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall(savedState);
			run();
		}
		private void run()
		{
			string cmd = base.Context.Parameters["Cmd"];
			Trace("Command:" + cmd);
			// A missing or unrecognised command does nothing and does not fail the setup.
			if(cmd == "AddToToolbox")
				InstallControls(/*install*/true);
			else if(cmd == "RemoveFromToolbox")
				InstallControls(/*install*/false);
		}

		private void InstallControls(bool isInstall)
		{
			string assemblyPath = base.Context.Parameters["AssemblyName"];
			// For example, a path ending in "Aspose.Form.dll" gives the tab name "Aspose.Form".
			string tabName = System.IO.Path.GetFileNameWithoutExtension(assemblyPath);
            Trace("Assembly:" + assemblyPath);
            Trace("TabName:" + tabName);
            
            DteVersion dteVersion = StringToDteVersion(base.Context.Parameters["Version"]);

			ToolboxInstaller.InstallControls(
				tabName, assemblyPath, dteVersion, isInstall);
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so a null or any other value throws and fails the
		/// install step.
		/// </summary>
		private DteVersion StringToDteVersion(string value)
		{
			switch(value)
			{
				case "VS2003":
					return DteVersion.VS2003;
				case "VS2005":
					return DteVersion.VS2005;
				default:
					throw new Exception("Unknown DTE version.");
			}
		}

		public static void Trace(string message)
		{
		}
	}
	
	public enum DteVersion
	{
		VS2003,
		VS2005
	}

	public class ToolboxInstaller
	{
        /// <summary>
        /// Starts a separate IDE instance, and every branch ends by quitting it, so no IDE the user
        /// already has open is changed.
        /// </summary>
        internal static void InstallControls(string tabName, string assemblyName, DteVersion dteVersion, bool isInstall)
        {
            Type type = GetTypeFromProgID(GetProgId(dteVersion));
            DTE dte = (DTE)Activator.CreateInstance(type);
            string projPath = null;
            try
            {
                if (isInstall)
                {
                    ToolboxRegistrationInstaller.Trace("DteVersion:" + dteVersion);
                    if (dteVersion == DteVersion.VS2005)
                    {
                        // GetTempFileName creates the file to reserve a unique name. Deleting it
                        // frees that name for a project folder: "tmp1A2.tmp" becomes
                        // "<temp>\tmp1A2", because GetTempPath ends with a separator.
                        string tempFile = Path.GetTempFileName();
                        string projName = Path.GetFileNameWithoutExtension(tempFile);
                        File.Delete(tempFile);
                        projPath = string.Format("{0}{1}",
                            Path.GetTempPath(), projName);
                        Solution2 sol2 = dte.Solution as Solution2;
                        string projectTemplate = sol2.GetProjectTemplate("WindowsApplication.zip", "CSharp");

                        // projPath is assigned before this call, so the finally block can still
                        // remove the folder if project creation throws.
                        sol2.AddFromTemplate(projectTemplate, projPath, "dummyproj", false);
                    }
                    ToolBoxTabs tabs = GetTabs(dte);
                    ToolBoxTab tab = GetToolBoxTab(tabs, tabName);
                    if (tab == null)
                        tab = tabs.Add(tabName);

					ToolboxRegistrationInstaller.Trace("TabName:" + tabName);

                    // This is the same window identifier GetTabs casts to ToolBox, so the toolbox
                    // is made visible before its tab is activated.
                    dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}").Visible = true;
                    dte.ExecuteCommand("View.PropertiesWindow", "");

                    tab.Activate();
                        
                    // The ToolBoxItems collection is one-based.
                    tab.ToolBoxItems.Item(1).Select();
                    
                    // Deleting any existing entry with this name keeps a repeated install from
                    // adding a second copy.
                    foreach (ToolBoxItem item in tab.ToolBoxItems)
                    {
                        if (item.Name.Equals("Aspose.Form Controls"))
                        {
                            item.Delete();
                        }
                    }

                    tab.ToolBoxItems.Add("Aspose.Form Controls", assemblyName, vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);

                    ToolboxRegistrationInstaller.Trace("Done");
                }
                else
                {
                    ToolBoxTabs tabs = GetTabs(dte);

                    dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}").Visible = true;

                    ToolBoxTab tab = GetToolBoxTab(tabs, tabName);
                    // A missing tab is not an error, so uninstalling twice succeeds.
                    if (tab != null)
                    {
                        tab.Activate();
                        ToolboxRegistrationInstaller.Trace("Tab Found:" + tab.Name);
                        tab.Delete();
                    }
                    ToolboxRegistrationInstaller.Trace("Delete Done.");
                }
            }
            finally
            {
                // Passing false closes without saving, so the temporary project is never written
                // back.
                dte.Solution.Close(false);

                dte.Quit();

                // The COM reference is released and finalizers are run so the automation object is
                // let go before the project folder is deleted.
                if (Marshal.IsComObject(dte))
                    Marshal.ReleaseComObject(dte);
                GC.Collect();
                GC.WaitForPendingFinalizers();

                // Only IOException is swallowed; other failures, such as access denied, propagate
                // out of the finally block.
                try
                {
                    if (projPath != null && Directory.Exists(projPath))
                        Directory.Delete(projPath, true);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Tries up to 10 times, 5 seconds apart (about 50 seconds), because the new IDE may not
        /// expose its toolbox yet. After that it throws.
        /// </summary>
        private static ToolBoxTabs GetTabs(DTE dte)
        {
            int TryCount = 0;
            while (TryCount < 10)
            {
                try
                {
                    Window toolboxWindow = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
                    ToolBox box = (ToolBox)toolboxWindow.Object;
                    ToolBoxTabs tabs = box.ToolBoxTabs;

                    toolboxWindow.Visible = true;
                    dte.ExecuteCommand("View.PropertiesWindow", "");
                    return tabs;
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(5000);
                }
                TryCount++;
            }
            throw new Exception("Cannot obtain toolbox from the IDE.");
        }

		private static ToolBoxTab GetToolBoxTab(ToolBoxTabs tabs,
			string tabName)
		{
			foreach(ToolBoxTab tab in tabs)
			{
				// The name comparison ignores case, the first match wins, and null means no tab
				// has that name.
				if(string.Compare(tab.Name, tabName, true) == 0)
					return tab;
			}
			return null;
		}

        /// <summary>
        /// Where the runtime has no COM activation (Mono throws NotImplementedException), the
        /// managed automation server registered as "VisualStudio.DTE" is created instead.
        /// </summary>
        private static Type GetTypeFromProgID(string progId)
        {
            try
            {
                return Type.GetTypeFromProgID(progId);
            }
            catch (NotImplementedException)
            {
                return Type.GetType("VisualStudio.DTE, VisualStudio.DTE", true);
            }
        }

        /// <summary>
        /// Each enum value maps to one versioned ProgID, which the IDE registers for automation.
        /// </summary>
        private static string GetProgId(DteVersion dteVersion)
        {
            switch (dteVersion)
            {
                case DteVersion.VS2003:
                    return "VisualStudio.DTE.7.1";
                case DteVersion.VS2005:
                    return "VisualStudio.DTE.8.0";
                default:
                    throw new Exception("Unknown DTE version.");
            }
        }
	}
}
