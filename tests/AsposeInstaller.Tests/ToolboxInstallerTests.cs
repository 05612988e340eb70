using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace AsposeInstaller.Tests
{
    // Runs the installer as the README does: InstallUtil.exe (the host stand-in) loads
    // Aspose.Installer.dll, whose installer drives the Visual Studio automation stand-in; that one
    // keeps its toolbox in $XDG_DATA_HOME/VisualStudio.DTE/ToolBox.xml, here a temp folder.
    public class ToolboxInstallerTests : IDisposable
    {
        private readonly string _data = Path.Combine(Path.GetTempPath(), "AsposeInstaller_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_data))
                Directory.Delete(_data, true);
        }

        private int InstallUtil(string arguments)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "InstallUtil.exe") + "\" " + arguments + " \"" + Path.Combine(bin, "Aspose.Installer.dll") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["XDG_DATA_HOME"] = _data;
            using (Process p = Process.Start(start))
            {
                p.StandardOutput.ReadToEnd();
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        private XElement ToolBox
        {
            get
            {
                string file = Path.Combine(_data, "VisualStudio.DTE", "ToolBox.xml");
                return File.Exists(file) ? XDocument.Load(file).Root : null;
            }
        }

        private string[] Items(string tab)
        {
            return ToolBox.Elements("tab").Single(t => (string)t.Attribute("name") == tab)
                .Elements("item").Select(i => i.Attribute("name").Value + "|" + (string)i.Attribute("data")).ToArray();
        }

        [Fact]
        public void Install_AddsTheTabWithOneControlsItem_Uninstall_RemovesTheTab()
        {
            Assert.Equal(0, InstallUtil("/Cmd=AddToToolbox /AssemblyName=/opt/lib/Forms.Controls.dll /Version=VS2005"));
            Assert.Equal(0, InstallUtil("/Cmd=AddToToolbox /AssemblyName=/opt/lib/Grid.dll /Version=VS2003"));
            Assert.Equal(new[] { "Forms.Controls", "Grid" }, ToolBox.Elements("tab").Select(t => (string)t.Attribute("name")));
            Assert.Equal(new[] { "Pointer|", "Aspose.Form Controls|/opt/lib/Forms.Controls.dll" }, Items("Forms.Controls"));

            // Installing again replaces the item instead of adding a second one.
            Assert.Equal(0, InstallUtil("/Cmd=AddToToolbox /AssemblyName=/opt/new/Forms.Controls.dll /Version=VS2005"));
            Assert.Equal(new[] { "Pointer|", "Aspose.Form Controls|/opt/new/Forms.Controls.dll" }, Items("Forms.Controls"));

            // The tab is found whatever the case of its name.
            Assert.Equal(0, InstallUtil("/u /Cmd=RemoveFromToolbox /AssemblyName=/opt/lib/forms.controls.dll /Version=VS2005"));
            Assert.Equal(new[] { "Grid" }, ToolBox.Elements("tab").Select(t => (string)t.Attribute("name")));
        }

        [Fact]
        public void OtherCommand_DoesNothing_UnknownVersion_FailsTheInstall()
        {
            Assert.Equal(0, InstallUtil("/Cmd=Nothing /AssemblyName=/opt/lib/Forms.Controls.dll /Version=VS2005"));
            Assert.Null(ToolBox);

            Assert.Equal(1, InstallUtil("/Cmd=AddToToolbox /AssemblyName=/opt/lib/Forms.Controls.dll /Version=VS2008"));
            Assert.Equal(1, InstallUtil("/Cmd=AddToToolbox /AssemblyName=/opt/lib/Forms.Controls.dll"));
            Assert.Null(ToolBox);
        }
    }
}
