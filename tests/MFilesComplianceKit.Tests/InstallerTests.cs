using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using MFiles.ComplianceKit;
using MFiles.ComplianceKit.Installer;
using MFiles.ComplianceKit.QMS_Core;
using MFiles.ComplianceKit.QMS_Core.TaskManagerControl;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFilesAPI;
using Newtonsoft.Json;
using Xunit;
using EventHandler = MFilesAPI.EventHandler;

namespace MFilesComplianceKit.Tests
{
    /// <summary>
    /// Hosts the installer application in the vault stand-in the way the vault server does:
    /// install (upgrade over an installed Compliance Kit), start, admin commands, tasks.
    /// </summary>
    [Collection("current directory")]
    public class InstallerTests : IDisposable
    {
        const string CkGuid = "58E4F21F-A933-417D-9C9D-DCC7EA170EE3";
        const string InstallerGuid = "2740178F-038F-4E61-9A75-F4D1CF3E06DF";
        const string CkQueue = "MFiles.ComplianceKit.core.broadcast";
        const string Proxy = "MFiles.ComplianceKit.MFEventHandlerVaultExtensionMethod";

        readonly string dir = Path.Combine(Path.GetTempPath(), "ck" + Guid.NewGuid().ToString("N"));
        readonly string oldCwd = Directory.GetCurrentDirectory();
        readonly Vault vault = new Vault();
        readonly VaultApplication app = new VaultApplication();
        readonly List<string> extensionCalls = new List<string>();

        public InstallerTests()
        {
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            using (var zip = ZipFile.Open(Path.Combine(dir, "M-Files_ComplianceKit.mfappx"), ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry("AppDef.xml").Open()))
                w.Write("<application><guid>{" + CkGuid + "}</guid><name>Compliance Kit</name><version>24.10.1232.2</version></application>");

            var apps = vault.CustomApplicationManagementOperations;
            apps.AddInstalledApplication(new CustomApplication { ID = InstallerGuid, Name = "Installer", Version = "24.10" });
            vault.ApplicationTaskOperations.RegisterTaskQueue(CkQueue);
            vault.ApplicationTaskOperations.SendBroadcastMessage(CkQueue, "something", new byte[0]);
            vault.ExtensionMethodOperations.Register(Proxy, input =>
            {
                extensionCalls.Add(input);
                return "{\"Directives\":[{\"type\":\"reload\"}]}";
            });

            var handlers = new EventHandlers();
            handlers.Add(-1, new EventHandler { EventType = MFEventHandlerType.MFEventHandlerBeforeCheckInChanges, Description = "MFiles.ComplianceKit.Signatures", Active = true });
            handlers.Add(-1, new EventHandler { EventType = MFEventHandlerType.MFEventHandlerVaultExtensionMethod, Description = "MFiles.ComplianceKit.Proxy", Active = true });
            handlers.Add(-1, new EventHandler { EventType = MFEventHandlerType.MFEventHandlerBeforeCheckInChanges, Description = "Other.App.Handler", Active = true });
            vault.ManagementOperations.SetEventHandlers(handlers);

            var conf = new ComplianceKitConfiguration();
            conf.Modules.Add(new ModuleLoadSettings { Key = "Signatures", Load = true });
            conf.Modules.Add(new ModuleLoadSettings { Key = "Training", Load = false });
            conf.Save(vault, "MFiles.ComplianceKit");
            new TaskManagerControlSettings { MaxConcurrency = 4 }.Save(vault);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldCwd);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        void InstallOver(string ckVersion)
        {
            vault.CustomApplicationManagementOperations.AddInstalledApplication(new CustomApplication { ID = CkGuid, Name = "Compliance Kit", Version = ckVersion });
            app.Install(vault);
        }

        string[] HandlerNames() => vault.ManagementOperations.GetEventHandlers().Cast<EventHandler>().Select(h => h.Description).ToArray();

        [Fact]
        public void UpgradeBlocksScriptsPausesTasksDisablesModulesAndInstallsPackage()
        {
            InstallOver("23.1.0.0");

            Assert.Equal("24.10.1232.2", vault.CustomApplicationManagementOperations.GetCustomApplication(CkGuid).Version);
            // Only the Compliance Kit's own non-extension-method handler gets a blocker in front.
            Assert.Equal(new[] { "MFiles.ComplianceKit.Installer.BlockExecution", "MFiles.ComplianceKit.Signatures", "MFiles.ComplianceKit.Proxy", "Other.App.Handler" }, HandlerNames());
            Assert.Contains("Err.Raise", vault.ManagementOperations.GetEventHandlers()[1].VBScript);
            Assert.Equal(0, TaskManagerControlSettings.LoadCustom(vault).MaxConcurrency);
            Assert.Equal(4, TaskManagerControlSettings.LoadCustom(vault, "backup").MaxConcurrency);
            var modules = ComplianceKitConfiguration.Load(vault, "MFiles.ComplianceKit").Modules;
            Assert.True(!modules[0].Load && modules[0].DisabledForUpgrade);
            Assert.True(!modules[1].Load && !modules[1].DisabledForUpgrade);
            var messages = vault.ApplicationTaskOperations.GetNewBroadcastMessages(CkQueue, "0").Cast<ApplicationBroadcastMessage>().Select(m => m.BroadcastType);
            Assert.Contains("reinitialize", messages);
            Assert.Contains("TaskManagerSettingsChanged", messages);

            var info = UpgradeInfo.Load(vault);
            Assert.True(info.IsUpgrade && info.ScriptsBlocked && info.ModulesDisabled);
            Assert.Equal("23.1.0.0", info.FromVersion);
            Assert.Equal(1, info.LatestBroadcastId);
        }

        [Fact]
        public void UpgradeFromBefore20_9IsRefusedWithoutChangingTheVault()
        {
            var ex = Assert.Throws<Exception>(() => InstallOver("20.8"));
            Assert.Contains("20.9", ex.Message);
            Assert.Equal("20.8", vault.CustomApplicationManagementOperations.GetCustomApplication(CkGuid).Version);
            Assert.Equal(3, HandlerNames().Length);
            Assert.Equal(4, TaskManagerControlSettings.LoadCustom(vault).MaxConcurrency);
            Assert.Null(UpgradeInfo.Load(vault));
        }

        [Fact]
        public void CompleteUpgradeReenablesEverythingAndRemovesTheInstaller()
        {
            InstallOver("23.1.0.0");
            app.Start(vault);
            Assert.True(app.AdminConfigurationsManager.IsRegistered(app));

            var ops = app.ExecuteCommand("CompleteUpgrade");

            Assert.Single(ops.Directives);
            Assert.True(ops.NodeRemoved);
            Assert.Contains(extensionCalls, c => c.Contains("ModuleConfiguration_Apply"));
            Assert.Contains(extensionCalls, c => c.Contains("PDFProcessor.RetryPendingTargets"));
            var modules = ComplianceKitConfiguration.Load(vault, "MFiles.ComplianceKit").Modules;
            Assert.True(modules[0].Load && !modules[0].DisabledForUpgrade);
            Assert.False(modules[1].Load);
            Assert.Equal(3, HandlerNames().Length);
            Assert.Equal(4, TaskManagerControlSettings.LoadCustom(vault).MaxConcurrency);
            Assert.Throws<System.Runtime.InteropServices.COMException>(() => vault.CustomApplicationManagementOperations.GetCustomApplication(InstallerGuid));
            Assert.False(app.AdminConfigurationsManager.IsRegistered(app));
        }

        [Fact]
        public void UpgradeKeepsThePerTaskQueueSettings()
        {
            var settings = new TaskManagerControlSettings { MaxConcurrency = 4 };
            settings.Queues.Add(new QueueProcessorControlSettings { Queue = CkQueue, Tasks = { new TaskProcessorControlSettings { TaskType = "Convert", MaxRetries = 7 } } });
            settings.Save(vault);
            InstallOver("23.1.0.0");
            app.Start(vault);

            app.ExecuteCommand("CompleteUpgrade");

            var task = TaskManagerControlSettings.LoadCustom(vault).Queues.Single().Tasks.Single();
            Assert.Equal("Convert", task.TaskType);
            Assert.Equal(7, task.MaxRetries);
        }

        [Fact]
        public void CompleteUpgradeRequeuesOnlyTransitionTasksThatVanishedDuringTheUpgrade()
        {
            const string queue = "HierarchyManager.StateTransitionRuleTasks", type = "HierarchyManager.StateTransitionRuleTask";
            var tasks = vault.ApplicationTaskOperations;
            tasks.RegisterTaskQueue(queue);
            string lost = tasks.AddTask(queue, 1, type, Encoding.UTF8.GetBytes("{\"TriggeringObjId\":\"0-5\"}"));
            string kept = tasks.AddTask(queue, 1, type, Encoding.UTF8.GetBytes("{\"TriggeringObjId\":\"0-6\"}"));
            vault.ObjectOperations.Add(new ObjectVersion { ObjVer = new ObjVer { Type = 0, ID = 5, Version = 1 }, ObjectCheckedOutToThisUserOnAnyComputer = true });
            vault.ObjectOperations.Add(new ObjectVersion { ObjVer = new ObjVer { Type = 0, ID = 6, Version = 1 }, ObjectCheckedOutToThisUserOnAnyComputer = true });
            InstallOver("23.1.0.0");
            app.Start(vault);
            // The upgrade drops one of the pending tasks.
            tasks.GetTaskInfo(lost).State = MFTaskState.MFTaskStateCanceled;

            app.ExecuteCommand("CompleteUpgrade");

            var waiting = tasks.FindTasks(queue, MFTaskState.MFTaskStateWaiting).ToList();
            Assert.Equal(2, waiting.Count);
            var requeued = waiting.Single(t => t.TaskID != kept);
            Assert.Contains("\"RequeuedFrom\":\"" + lost + "\"", Encoding.UTF8.GetString(requeued.TaskData));
        }

        [Fact]
        public void DashboardOffersCompleteOnlyWhenEveryLiveServerReportsTheNewVersion()
        {
            InstallOver("23.1.0.0");
            var context = new ConfigurationRequestContext(vault);
            vault.ServerAttachments.Add(-1, new VaultServerAttachment { ServerID = "{AAAAAAAA-0000-0000-0000-000000000001}", LatestTimestamp = new Timestamp(DateTime.UtcNow) });
            vault.ServerAttachments.Add(-1, new VaultServerAttachment { ServerID = "{BBBBBBBB-0000-0000-0000-000000000002}", LatestTimestamp = new Timestamp(DateTime.UtcNow.AddHours(-1)) });

            string pending = app.GetDashboardContent(context);
            Assert.Contains("Waiting for restart", pending);
            Assert.Contains("Force Upgrade", pending);
            Assert.DoesNotContain("BBBBBBBB", pending);

            var status = new StatusBroadcastDirective
            {
                GeneratedFromGuid = "{AAAAAAAA-0000-0000-0000-000000000001}",
                InstanceStatus = new CkStatus { Identifier = "CK " + app.ApplicationDefinition.Version }
            };
            vault.ApplicationTaskOperations.SendBroadcastMessage(CkQueue, "status-report", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(status)));

            string done = app.GetDashboardContent(context);
            Assert.Contains("AAAAAAAA", done);
            Assert.Contains("Restarted", done);
            Assert.Contains("Complete Upgrade", done);
        }

        [Fact]
        public void LeftoverInstallerUnregistersAndRemovesItselfThroughItsTask()
        {
            new UpgradeInfo { IsUpgrade = false }.Save(vault);
            app.Start(vault);

            Assert.False(app.AdminConfigurationsManager.IsRegistered(app));
            Assert.Equal(0, app.ProcessTasks(DateTime.UtcNow));
            Assert.Equal(1, app.ProcessTasks(DateTime.UtcNow.AddMinutes(2)));
            Assert.Throws<System.Runtime.InteropServices.COMException>(() => vault.CustomApplicationManagementOperations.GetCustomApplication(InstallerGuid));
        }

        [Fact]
        public void BlockScriptsCommandAddsOneBlockerPerHandlerHoweverOftenItRuns()
        {
            // The repair commands are offered in debug mode.
            new UpgradeInfo { IsUpgrade = true, Debug = true }.Save(vault);
            app.Start(vault);
            app.ExecuteCommand("BlockScripts");
            app.ExecuteCommand("BlockScripts");
            Assert.Equal(1, HandlerNames().Count(n => n.EndsWith("BlockExecution")));
            app.ExecuteCommand("UnblockScripts");
            Assert.Equal(0, HandlerNames().Count(n => n.EndsWith("BlockExecution")));
        }
    }

    [CollectionDefinition("current directory", DisableParallelization = true)]
    public class CurrentDirectoryCollection { }
}
