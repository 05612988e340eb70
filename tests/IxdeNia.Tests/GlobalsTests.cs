using System;
using System.IO;
using IxdeNia;
using Xunit;

namespace IxdeNia.Tests
{
    public class TempFolderTests : IDisposable
    {
        private readonly string msRoot = Path.Combine(Path.GetTempPath(), "IxdeNiaTests_" + Guid.NewGuid().ToString("N"));

        public TempFolderTests()
        {
            Directory.CreateDirectory(msRoot);
        }

        public void Dispose()
        {
            try
            {
                foreach (var sFile in Directory.GetFiles(msRoot, "*", SearchOption.AllDirectories))
                    File.SetAttributes(sFile, FileAttributes.Normal);
                Directory.Delete(msRoot, true);
            }
            catch (Exception) { }
        }

        [Fact]
        public void SessionTempFolderIsMadeUnderEvlavelRunNameTemp()
        {
            // LocalApplicationData follows XDG_DATA_HOME under Mono; point it at a scratch folder.
            string sOld = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", msRoot);
            try
            {
                string sLocal = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string sTemp = Globals.EvlavelTempFolderPath;

                Assert.Equal(Path.Combine(sLocal, "Evlavel", Globals.GetMyRunName(), "Temp"), sTemp);
                Assert.True(Directory.Exists(sTemp));

                // An earlier session's folder (with a read-only file) is cleared when a new one is made.
                string sOldSession = Path.Combine(sTemp, "oldsession");
                Directory.CreateDirectory(sOldSession);
                string sLocked = Path.Combine(sOldSession, "a.txt");
                File.WriteAllText(sLocked, "x");
                File.SetAttributes(sLocked, FileAttributes.ReadOnly);

                string sNew = Globals.CreateATempFolder(true);

                Assert.True(Directory.Exists(sNew));
                Assert.Equal(32, Path.GetFileName(sNew.Replace('\\', '/')).Length);
                Assert.False(Directory.Exists(sOldSession));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", sOld);
            }
        }

        [Fact]
        public void ClearFolderEmptiesTreeAndKeepsTopFolderWhenAsked()
        {
            string sTop = Path.Combine(msRoot, "top");
            string sChild = Path.Combine(sTop, "child", "grandchild");
            Directory.CreateDirectory(sChild);
            File.WriteAllText(Path.Combine(sTop, "a.txt"), "a");
            string sReadOnly = Path.Combine(sChild, "b.txt");
            File.WriteAllText(sReadOnly, "b");
            File.SetAttributes(sReadOnly, FileAttributes.ReadOnly);

            Globals.ClearFolder(sTop, false);

            Assert.True(Directory.Exists(sTop));
            Assert.Empty(Directory.GetFileSystemEntries(sTop));

            Globals.ClearFolder(sTop, true);
            Assert.False(Directory.Exists(sTop));

            // A folder that is not there is ignored.
            Globals.ClearFolder(Path.Combine(msRoot, "missing"), true);
        }
    }

    public class AzureHandlerTests
    {
        [Fact]
        public void EmailAddressSwitchesAzureOnForGlobalsAndNetworkSecurity()
        {
            string sCode = string.Empty;
            Globals.SetAzureHandler("", ref sCode);
            Assert.False(Globals.IsAzureDatabase);

            Globals.SetAzureHandler("user@example.com", ref sCode);
            Assert.True(Globals.IsAzureDatabase);
            Assert.True(GarlaZo.NetworkSecurity.IsAzureDatabase);
        }
    }

    public class WantToSaveTests
    {
        [Theory]
        [InlineData(1, WantToSave.WantToSaveResult.Save)]
        [InlineData(2, WantToSave.WantToSaveResult.DoNotSave)]
        [InlineData(3, WantToSave.WantToSaveResult.Cancel)]
        public void EachButtonSetsResultAndCloses(int nButton, WantToSave.WantToSaveResult eExpected)
        {
            using (var oForm = new WantToSave())
            {
                oForm.Result = (WantToSave.WantToSaveResult)(-1);
                oForm.Show();
                var oButton = nButton == 1 ? oForm.Button1 : nButton == 2 ? oForm.Button2 : oForm.Button3;
                oButton.PerformClick();

                Assert.Equal(eExpected, oForm.Result);
                Assert.False(oForm.Visible);
                Assert.Same(oForm.Button3, oForm.CancelButton);
            }
        }

        [Fact]
        public void ClosingWithoutAButtonGivesCancel()
        {
            using (var oForm = new WantToSave())
            {
                oForm.Show();
                oForm.Close();

                Assert.Equal(WantToSave.WantToSaveResult.Cancel, oForm.Result);
            }
        }
    }
}
