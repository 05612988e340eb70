using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DmsWorkServer;
using PeldeLin;
using Xunit;

namespace PeldeLin.Tests
{
    /// <summary>
    /// The client's jobs against the stand-in document server, which serves a small tree made in a
    /// temp folder: database ACTIVE, workspace "Smith purchase" (client C1, matter M2) with folders.
    /// </summary>
    public class ClientTests : IDisposable
    {
        private readonly string msRoot = Path.Combine(Path.GetTempPath(), "PeldeLinTests_" + Guid.NewGuid().ToString("N"));
        private readonly DmsServer moServer;

        public ClientTests()
        {
            string sWorkspace = Path.Combine(msRoot, "ACTIVE", "Smith purchase");
            Directory.CreateDirectory(Path.Combine(sWorkspace, "Correspondence", "Sent"));
            Directory.CreateDirectory(Path.Combine(msRoot, "ACTIVE", "Jones lease"));
            Directory.CreateDirectory(Path.Combine(msRoot, "ARCHIVE"));
            File.WriteAllText(Path.Combine(msRoot, "users.json"), "[{\"user_id\":\"jdoe\",\"password\":\"pw\",\"full_name\":\"Jane Doe\",\"email\":\"jdoe@example.com\"}]");
            File.WriteAllText(Path.Combine(sWorkspace, "workspace.json"), "{\"custom1\":\"C1\",\"custom2\":\"M2\"}");
            File.WriteAllText(Path.Combine(msRoot, "ACTIVE", "Jones lease", "workspace.json"), "{\"custom1\":\"C7\",\"custom2\":\"M1\"}");
            File.WriteAllText(Path.Combine(sWorkspace, "Correspondence", "Letter to bank.txt"), "bank");
            File.WriteAllText(Path.Combine(sWorkspace, "Correspondence", "Advice.txt"), "advice");
            File.WriteAllText(Path.Combine(sWorkspace, "Correspondence", "Sent", "Reply.txt"), "reply");

            moServer = new DmsServer(msRoot);
            var oProbe = new TcpListener(IPAddress.Loopback, 0);
            oProbe.Start();
            int nPort = ((IPEndPoint)oProbe.LocalEndpoint).Port;
            oProbe.Stop();
            moServer.Start(nPort);

            var oLogin = new cIM2Login { user_id = "jdoe", password = "pw" };
            oLogin.Login(moServer.ServerUrl);
        }

        public void Dispose()
        {
            moServer.Dispose();
            try { Directory.Delete(msRoot, true); } catch (Exception) { }
        }

        [Fact]
        public void LoginKeepsTokenUserAndTimeLeft()
        {
            cIM2Authentication oAuth = cIM2Login.CurrentAuthentication;

            Assert.NotNull(oAuth);
            Assert.False(string.IsNullOrEmpty(oAuth.XAuthToken));
            Assert.Equal("Jane Doe", oAuth.user.full_name);
            Assert.Equal(moServer.ServerUrl + "/api/v1", oAuth.BaseURL());
            Assert.StartsWith("00:29:", oAuth.GetTimeLeft());
            Assert.Same(oAuth, new cIM2LateAccess().CurrentAuthentication);
        }

        [Fact]
        public void WrongPasswordLeavesNoSessionAndSaysWhy()
        {
            var oLogin = new cIM2Login { user_id = "jdoe", password = "wrong" };
            oLogin.Login(moServer.ServerUrl);

            Assert.Contains("401", oLogin.GetErrorText());
            Assert.Null(cIM2Login.CurrentAuthentication);
        }

        [Fact]
        public void DatabasesAreListed()
        {
            cIM2Databases oDatabases = cIM2Databases.GetDatabases();

            Assert.Equal("", oDatabases.GetErrorText());
            Assert.Equal(new[] { "ACTIVE", "ARCHIVE" }, oDatabases.data.Select(d => d.name).ToArray());
        }

        [Fact]
        public void WorkspaceSearchByClientAndMatterThenFolders()
        {
            cIM2WorkSpaces oFound = cIM2WorkSpaces.GetWorkspaces("", "C1", "M2", 10, 0);
            cIM2WorkSpace oWorkspace = Assert.Single(oFound.data);
            Assert.Equal("Smith purchase", oWorkspace.name);

            cIM2Folders oFolders = cIM2Folders.GetFolders(oWorkspace);
            cIM2Folder oCorrespondence = Assert.Single(oFolders.data);
            Assert.Equal("Correspondence", oCorrespondence.name);
            Assert.Equal("Sent", Assert.Single(cIM2Folders.GetSubFolders(oCorrespondence).data).name);
        }

        [Fact]
        public void UploadedFileArrivesInTheFolder()
        {
            cIM2WorkSpace oWorkspace = cIM2WorkSpaces.GetWorkspaces("Smith", "", "", 10, 0).data.Single();
            cIM2Folder oCorrespondence = cIM2Folders.GetFolders(oWorkspace).data.Single();
            string sUpload = Path.Combine(msRoot, "Contract.pdf");
            File.WriteAllBytes(sUpload, new byte[] { 0x25, 0x50, 0x44, 0x46, 0x0D, 0x0A, 0x00, 0xFF, 0x2D, 0x2D });

            cIM2Documents.UploadDocument(oCorrespondence, sUpload);

            // (Reading the reply into cIM2Document needs WPF's PresentationCore, which Mono lacks.)
            Assert.Equal(File.ReadAllBytes(sUpload), File.ReadAllBytes(Path.Combine(msRoot, "ACTIVE", "Smith purchase", "Correspondence", "Contract.pdf")));
        }
    }
}
