/*
 * Coordinates an upgrade of the Compliance Kit application in a vault. If an application with a
 * fixed GUID is already installed, install time is treated as an upgrade. The upgrade path backs
 * up pending hierarchy manager transition tasks, sets Compliance Kit task concurrency to zero, and
 * puts blocker event-handler scripts in front of Compliance Kit handlers. It then installs the
 * bundled .mfappx, unloads modules with a disabled-for-upgrade flag and broadcasts a reinitialize.
 * UpgradeInfo persists that state for StartApplication, the admin dashboard and its commands. The
 * dashboard's Complete Upgrade command reverses each pause step, requeues lost tasks and removes
 * the installer app and its admin node.
 */
using MFiles.ComplianceKit.Common;
using MFiles.ComplianceKit.HierarchyManager;
using MFiles.ComplianceKit.QMS_Core;
using MFiles.ComplianceKit.QMS_Core.TaskManagerControl;
using MFiles.VAF;
using MFiles.VAF.AppTasks;
using MFiles.VAF.Common;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.Configuration.Domain.Dashboards;
using MFiles.VAF.Configuration.Interfaces;
using MFiles.VAF.Configuration.Interfaces.Domain;
using MFiles.VAF.Core;
using MFilesAPI;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using IConfigurationRequestContext = MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext;
using EventHandler = MFilesAPI.EventHandler;

namespace MFiles.ComplianceKit.Installer
{
    /// <summary>
    /// Configurable vault application whose admin domain node shows the upgrade dashboard. The
    /// pause steps are applied in InstallApplication, and each has an undo used by
    /// UninstallApplication and the domain commands.
    /// </summary>
    public class VaultApplication : ConfigurableVaultApplicationBase<Configuration>
    {
        /// <summary>
        /// Shown as the first block of the dashboard, escaped through InfoDivHtml.
        /// </summary>
        private const string dashDesc =
            "This application makes sure that background operations are paused and that the vault cannot be used during the Compliance Kit upgrade process. " +
            "In multi-server mode, it is important that all server instances have restarted with the new Compliance Kit version before it is taken back into use. " +
            "When the upgrade is complete, this application is no longer shown in the navigation tree.";

        private const string dashDetailsHeader = "Upgrade Details";
        private const string dashPreviousVersionLabel = "Previous version";
        private const string dashThisVersionLabel = "New version";
        private const string dashInstallTimeLabel = "Installed";

        /// <summary>
        /// Module row texts. When modules are loaded, the row gets an empty command ID, so
        /// TableRowHtml renders no link even though the "Unload" name is passed.
        /// </summary>
        private const string dashModuleStatusLabel = "Modules";
        private const string dashModuleStatusLoaded = "Loaded";
        private const string dashModuleStatusDisabled = "Unloaded";
        private const string dashModuleEnableCmd = "Load";
        private const string dashModuleDisableCmd = "Unload";

        /// <summary>
        /// Event handler row texts; the row state comes from AreBlockerScriptsInstalled.
        /// </summary>
        private const string dashEventHandlerStatusLabel = "Event Handlers";
        private const string dashEventHandlerStatusBlocked = "Blocked";
        private const string dashEventHandlerStatusNotBlocked = "Not Blocked";
        private const string dashEventHandlerBlockCmd = "Block";
        private const string dashEventHandlerUnblockCmd = "Unblock";

        /// <summary>
        /// Task processing row texts; "Disabled" corresponds to a MaxConcurrency of 0 in the task
        /// manager control settings.
        /// </summary>
        private const string dashTaskProcStatusLabel = "Task Processing";
        private const string dashTaskProcStatusPaused = "Disabled";
        private const string dashTaskProcStatusAllowed = "Enabled";
        private const string dashTaskProcPauseCmd = "Disable";
        private const string dashTaskProcResumeCmd = "Enable";

        /// <summary>
        /// Per-instance row texts; an instance counts as restarted once its latest status broadcast
        /// carries the new application version.
        /// </summary>
        private const string dashServersHeader = "Server Instances";
        private const string dashServerStatusRestarted = "Restarted";
        private const string dashServerStatusPending = "Waiting for restart";

        private const string dashCompleteUpgradeInfo = 
            "When the upgrade is completed, Compliance Kit is re-enabled and the installer application is removed.";
        /// <summary>
        /// Added only when at least one live server instance has not reported the new version.
        /// </summary>
        private const string dashForceUpgradeWarning = 
            "You can force the upgrade to complete if the server is not restarted in 5 minutes, or if there is no concern about data integrity.";
        private const string dashCompleteUpgradeCmd = "Complete Upgrade";
        private const string dashForceUpgradeCmd = "Force Upgrade";

        /// <summary>
        /// Resolved against the process's current directory in InstallComplianceKitApplication.
        /// </summary>
        private const string CkAppFileName = "M-Files_ComplianceKit.mfappx";

        /// <summary>
        /// Namespace used to load and save ComplianceKitConfiguration when toggling modules.
        /// </summary>
        private const string ckConfNs = "MFiles.ComplianceKit";
        /// <summary>
        /// Two broadcast queues are checked by name; only the second is used for status reports,
        /// task manager settings changes and the latest broadcast ID.
        /// </summary>
        private const string CkBroadcastQueue20_10 = "MFiles.ComplianceKit";
        private const string CkBroadcastQueue21_12 = "MFiles.ComplianceKit.core.broadcast";
        /// <summary>
        /// Reinitialize message types, one per broadcast queue; the first has the same text as
        /// ExtMethod_ApplyConfiguration.
        /// </summary>
        private const string ReinitTask20_10 = "ModuleConfiguration_Apply";
        private const string ReinitTask21_12 = "reinitialize";
        private const string ExtMethod_ApplyConfiguration = "ModuleConfiguration_Apply";
        private const string ExtMethod_GetConfigurationDomain = "GetConfigurationDomain";

        /// <summary>
        /// Named value key under which the task manager control settings are copied before
        /// concurrency is set to zero; RestoreCkTaskProcessing reads it back.
        /// </summary>
        public const string NvsBackupKey = "backup";
        private const string TaskManagerSettingChangedBroadcast = "TaskManagerSettingsChanged";

        /// <summary>
        /// Only these two broadcast types are read when building per-instance status; all others
        /// are skipped.
        /// </summary>
        private const string RequestStatusBroadcastType = "status-request";
        private const string ReportStatusBroadcastType = "status-report";

        /// <summary>
        /// Storage location for the hierarchy manager task backup written at install and consumed
        /// by RequeueOrphanedHierarchyManagerTransitionTasks.
        /// </summary>
        private const MFNamedValueType hierarchyManagerBackupNvsType = MFNamedValueType.MFNamedValueTypeSystemData;
        private const string hierarchyManagerBackupNvsNs = "M-Files.ComplianceKit.HierarchyManager.UpgradeTaskBackup";
        private const string hierarchyManagerQueue = "HierarchyManager.StateTransitionRuleTasks";
        private const string hierarchyManagerTransitionTask = "HierarchyManager.StateTransitionRuleTask";

        /// <summary>
        /// The installer's own broadcast queue; the uninstall message sent here is handled by
        /// HandleUninstallBroadcast on each instance.
        /// </summary>
        private const string BroadcastQueue = "MFiles.ComplianceKit.Installer.core.broadcast";
        private const string UninstallBroadcastType = "uninstall";
        
        /// <summary>
        /// Registers QueueId as a concurrently processed task queue; StartApplication schedules
        /// UninstallTaskType tasks on it.
        /// </summary>
        [TaskQueue(Behavior = MFTaskQueueProcessingBehavior.MFProcessingBehaviorConcurrent)]
        private const string QueueId = "M-Files.ComplianceKit.Installer";
        private const string UninstallTaskType = "Uninstall";

        /// <summary>
        /// Runs on the installing server. The order matters: upgrade info is captured first, then
        /// tasks are backed up and paused and handlers are blocked before the new package is
        /// installed. Modules are disabled and reinitialization is broadcast only after the
        /// install.
        /// </summary>
        protected override void InstallApplication(Vault vault)
        {
            // The presence of an application with this GUID decides whether this is an upgrade.
            var installerAppGuid = Guid.Parse("{58E4F21F-A933-417D-9C9D-DCC7EA170EE3}");
            // See if this is an upgrade:
            var existingApp = CustomApplicationHelper.GetInstalledApplication(vault, installerAppGuid);

            // Attachments are read here only to record their count in UpgradeInfo.
            var vaultAttachments = vault.GetVaultServerAttachments();

            // Upgrade info:
            var updInfo = new UpgradeInfo
            {
                IsUpgrade = null != existingApp,
                FromVersion = null != existingApp ? existingApp.Version : null,
                ToVersion = ApplicationDefinition.Version?.ToString(),
                LatestBroadcastId = GetLastestCkBroadcastId(vault), // NOTE: This is very important as the ID will constantly change on the fly in this process...
                AttachmentCount = vaultAttachments.Count
            };

            // Both stay null on a fresh install; they are only read inside the two upgrade
            // branches.
            EventHandlers currentEventHandlers = null;
            EventHandlers newEventHandlers = null;

            var isUpgrade = null != existingApp;
            if(isUpgrade)
            {
                if (Version.Parse(existingApp.Version) < Version.Parse("20.9"))
                    throw new Exception("Cannot upgrade from Compliance Kit versions less than 20.9.");

                // Make sure we take a backup of all pending hierarchy manager tasks. 
                // This is required because they are deleted due to a change in CK 24.10 adjusting the content type hierarchy:
                BackupPendingOrActiveHierarchyManagerTransitionTasks(vault);

                // Task concurrency is set to zero before handlers change, so queued Compliance Kit
                // tasks are not processed during the swap.
                DisableCkTaskProcessing(vault);

                currentEventHandlers = vault.ManagementOperations.GetEventHandlers();
                // The blocker-augmented list is kept in a local variable so the same list can be
                // applied again after the new package is installed.
                newEventHandlers = IncludeBlockerScripts(currentEventHandlers);

                vault.ManagementOperations.SetEventHandlers(newEventHandlers);

                // Recorded for UpgradeInfo only; the dashboard recomputes the live script state
                // itself.
                updInfo.ScriptsBlocked = true;
            }

            // Install the new application
            InstallComplianceKitApplication(vault);

            // Reapplies the list computed before the install, blocker entries included. Modules
            // are disabled before the reinitialize broadcast, so reinitialization reads the
            // configuration with modules already unloaded.
            if(isUpgrade)
            {
                // Make sure event handlers for other applications are restored:
                vault.ManagementOperations.SetEventHandlers(newEventHandlers);

                // Disable modules temporarily while upgrade is in progress
                DisableComplianceKitModulesForUpgrade(vault);

                // Start the (new) process to re-initialize
                ReinitializeCkByBroadcast(vault);

                // Saved with the upgrade info below. On a fresh install, IsUpgrade stays false and
                // no pause step runs.
                updInfo.ModulesDisabled = true;
            }

            // Save upgrade info:
            updInfo.Save(vault);
        }

        /// <summary>
        /// Runs on each application start on each server. A stored UpgradeInfo with IsUpgrade false
        /// means no upgrade is in progress, so the installer cleans itself up.
        /// </summary>
        protected override void StartApplication()
        {
            base.StartApplication();

            var updInfo = UpgradeInfo.Load(PermanentVault);
            // Only an explicit false enters this branch. The uninstall task is scheduled one
            // minute ahead and runs HandlerUninstallTask, which checks again whether the app is
            // installed before removing it.
            if (false == updInfo.IsUpgrade)
            {
                // NOTE: This is a disaster recovery scenario, where 
                // the installer application has somehow remained from a previous
                // upgrade operation: Simply remove the domain node, which opens it up...
                UnRegisterRootNode();

                // And: Schedule an uninstall task -- just in case the admin node ever gets overwritten...
                TaskManager.AddTask(
                    PermanentVault,
                    QueueId,
                    UninstallTaskType,
                    null,
                    DateTime.UtcNow.AddMinutes(1.0));
            }
        }

        /// <summary>
        /// Reverses the three pause steps before the base uninstall. Modules are re-enabled only
        /// where flagged, blocker scripts are removed by description, and task concurrency is
        /// restored from the backup. The uninstall broadcast then makes every instance unregister
        /// the admin node.
        /// </summary>
        protected override void UninstallApplication(Vault vault)
        {
            EnableComplianceKitModulesDisabledForUpgrade(vault);
            RemoveBlockerScripts(vault);
            RestoreCkTaskProcessing(vault);

            base.UninstallApplication(vault);
            // GeneratedFromGuid is left as an all-zero GUID; the handler ignores the directive
            // contents.
            vault.ApplicationTaskOperations.SendBroadcastMessage(BroadcastQueue, UninstallBroadcastType, new BroadcastDirective { GeneratedFromGuid = Guid.Empty.ToString() }.ToBytes() );
        }
        #region Dashboard stuff

        /// <summary>
        /// Display name of the admin domain node.
        /// </summary>
        public override string GetName(IConfigurationRequestContext context)
        {
            return "Compliance Kit Upgrade";
        }

        public override ConfigurationDomain.Capabilities GetCapabilities()
        {
            return (ConfigurationDomain.Capabilities)48;
        }

        /// <summary>
        /// Builds the dashboard as four content blocks: the description, an upgrade details table,
        /// a server instance table, and the completion text with its button. Command links in the
        /// rows use the IDs of the commands returned by GetCommands.
        /// </summary>
        public override string GetDashboardContent(IConfigurationRequestContext context)
        {
            // A periodic refresh lets the server rows change from pending to restarted without
            // user action.
            var dashboard = new StatusDashboard { RefreshInterval = 10 };

            // Add the dashboard description
            dashboard.AddContent(new DashboardCustomContent(InfoDivHtml(dashDesc)));

            // May be null when no upgrade info was stored; both branches below handle that case.
            var updInfo = UpgradeInfo.Load(PermanentVault);

            var dashboardData = "";
            if (updInfo != null)
            {
                dashboardData += TableRowHtml(dashPreviousVersionLabel, updInfo.FromVersion);
                dashboardData += TableRowHtml(dashThisVersionLabel, updInfo.ToVersion);
                // The install time is shown only in debug mode.
                if (updInfo.Debug == true)
                {
                    dashboardData += TableRowHtml(dashInstallTimeLabel, updInfo.Started.ToString("G"));
                }
            }

            // Maintenance rows appear under the same condition that makes GetCommands return the
            // maintenance commands, so every link rendered here has a matching command.
            if (updInfo == null || updInfo.Debug == true)
            {
                // When modules are disabled, the row links to EnableCkModules. Otherwise the ID is
                // empty and no link is drawn.
                var modulesDisabled = AreComplianceKitModulesDisabledForUpgrade(context.Vault);
                dashboardData += TableRowHtml(dashModuleStatusLabel, modulesDisabled ? dashModuleStatusDisabled : dashModuleStatusLoaded,
                    modulesDisabled ? "warning" : "ok",
                    modulesDisabled ? GetEnableCkModulesCommand(context).ID : "",
                    modulesDisabled ? dashModuleEnableCmd : dashModuleDisableCmd
                );

                // The script state is read live from the vault's event handler list, not from
                // UpgradeInfo.
                var currentEventHandlers = context.Vault.ManagementOperations.GetEventHandlers();
                var scriptsInstalled = AreBlockerScriptsInstalled(currentEventHandlers);
                dashboardData += TableRowHtml(dashEventHandlerStatusLabel, scriptsInstalled ? dashEventHandlerStatusBlocked : dashEventHandlerStatusNotBlocked,
                    scriptsInstalled ? "warning" : "ok",
                    scriptsInstalled ? GetUnblockScriptsCommand(context).ID : GetBlockScriptsCommand(context).ID,
                    scriptsInstalled ? dashEventHandlerUnblockCmd : dashEventHandlerBlockCmd
                );
                // Each row links to whichever command flips the current state; for example,
                // disabled processing links to RestoreTaskProcessing.
                var ckTaskProcessingDisabled = IsCkTaskProcessingDisabled(context.Vault);
                dashboardData += TableRowHtml(dashTaskProcStatusLabel, ckTaskProcessingDisabled ? dashTaskProcStatusPaused : dashTaskProcStatusAllowed,
                    ckTaskProcessingDisabled ? "warning" : "ok",
                    ckTaskProcessingDisabled ? GetRestoreTaskProcessingCommand(context).ID : GetDisableTaskProcessingCommand(context).ID,
                    ckTaskProcessingDisabled ?  dashTaskProcResumeCmd : dashTaskProcPauseCmd
                );
            }

            var statusTable = TableHtml(dashboardData);
            var statusPanel = SimplePanelHtml(dashDetailsHeader, statusTable);
            dashboard.AddContent(new DashboardCustomContent(statusPanel));

            // Starts true, so with no live server attachments the button reads Complete Upgrade
            // rather than Force Upgrade.
            var allUpgraded = true;
            var serverInstanceData = "";
            // Only attachments seen in the last three minutes are returned, each paired with its
            // newest status broadcast after the stored broadcast ID.
            var servers = GetInstanceReinitializationStatus(PermanentVault, updInfo.LatestBroadcastId);
            foreach (var server in servers)
            {
                var isUpgraded = server.Directive != null && server.Status.Identifier != null && server.Status.Identifier.Contains(ApplicationDefinition.Version.ToString());

                if (!isUpgraded)
                    allUpgraded = false;

                // The row label is the first eight characters of the server ID with its braces
                // trimmed; "{1234ABCD-0000-...}" becomes "1234ABCD".
                serverInstanceData += TableRowHtml(server.Attachment.ServerID.Trim('{', '}').Substring(0, 8),
                    isUpgraded ? dashServerStatusRestarted : dashServerStatusPending,
                    isUpgraded ? "ok" : "warning"
                );
            }

            var serverTable = TableHtml(serverInstanceData);
            var servertPanel = SimplePanelHtml(dashServersHeader, serverTable);
            dashboard.AddContent(new DashboardCustomContent(servertPanel));

            // 4. Complete info and buttons
            var complInfo = InfoDivHtml(dashCompleteUpgradeInfo);

            if (!allUpgraded)
                complInfo += InfoDivHtml(dashForceUpgradeWarning);

            // Green with "Complete Upgrade" when all live instances report the new version; amber
            // with "Force Upgrade" otherwise. Both buttons run the same command.
            var completeUpgradeBtnText = allUpgraded ? dashCompleteUpgradeCmd : dashForceUpgradeCmd;
            var completeUpgradeBtnColor = allUpgraded ? "#42a671" : "#e6b539";
            var completeUpgradeBtnStyle = "margin: 12px 0px;" +
                                "color: white;" +
                                "background-color: " + completeUpgradeBtnColor + ";" +
                                "font-weight: 600;" +
                                "padding: 6px 12px;";
            // The data-command attribute ties the button to the CompleteUpgrade command ID. Only
            // the button text is escaped, because the attribute values are built from constants.
            var completeUpgradeBtn = $"<button data-command='{GetCompleteUpgradeCommand(context).ID}' style='{completeUpgradeBtnStyle}'>{HtmlEscape(completeUpgradeBtnText)}</button>";
            complInfo += completeUpgradeBtn;

            dashboard.AddContent(new DashboardCustomContent(complInfo));

            return dashboard.ToString();
        }

        /// <summary>
        /// SecurityElement.Escape replaces &lt;, &gt;, &amp;, double and single quotes with XML
        /// entities, which is enough for text nodes and quoted attributes here.
        /// </summary>
        private string HtmlEscape(string str)
        {
            return SecurityElement.Escape(str);
        }

        /// <summary>
        /// The text is escaped, so the dashboard constants are shown as literal text.
        /// </summary>
        private string InfoDivHtml(string text)
        {
            var divStyle = "margin: 12px 0px;";
            return $"<div style='{divStyle}'>{HtmlEscape(text)}</div>";
        }

        /// <summary>
        /// The title is escaped, but contentHtml is inserted as is, because callers pass HTML
        /// already built by TableHtml.
        /// </summary>
        private string SimplePanelHtml (string title, string contentHtml)
        {
            var panelStyle = "margin: 24px 0px;";
            var panelTitleStyle = "background-color: #e5e5e5;" +
                "font-size: 16px;" +
                "font-weight: 500;" +
                "color: #333;" +
                "padding: 3px 12px;";
            var panelDetailStyle = "border:1px solid #e5e5e5;";

            return $"<div style='{panelStyle}'>" +
                $"<div style='{panelTitleStyle}'>{HtmlEscape(title)}</div>" +
                $"<div style='{panelDetailStyle}'>{contentHtml}</div>" +
                $"</div>";
        }

        /// <summary>
        /// rowsHtml is inserted as is; it comes from TableRowHtml, which escapes its own text.
        /// </summary>
        private string TableHtml (string rowsHtml)
        {
            return $"<table style='margin: 12px 24px; color:#444;font-size:12px;'><tbody>{rowsHtml}</tbody></table>";
        }

        /// <summary>
        /// Appends a colon to the key and escapes both key and value. A non-blank icon becomes a
        /// small ui-icon-{icon} span plus left padding on the value. A command link is added only
        /// when both cmdId and cmdName are non-blank; the data-command attribute must equal a
        /// CustomDomainCommand ID.
        /// </summary>
        private string TableRowHtml (string key, string value,
            string icon = null, string cmdId = null, string cmdName = null)
        {
            var iconElement = "";
            var valueStyle = "";
            if (!string.IsNullOrWhiteSpace(icon))
            {
                iconElement = "<span class='ui-icon ui-icon-" + icon +" ui-icon-tiny'></span>";
                valueStyle = "padding-left:6px;";
            }

            var cmdElement = "";
            if (!string.IsNullOrWhiteSpace(cmdId) && !string.IsNullOrWhiteSpace(cmdName))
            {
                cmdElement = $"<a style='padding-left:6px;' data-command='{cmdId}'>{HtmlEscape(cmdName)}</a>";
            }

            return $"<tr style='padding:2px;'>" +
                $"<td style='width:120px;padding:3px;'>{HtmlEscape(key + ":")}</td>" +
                $"<td style='padding:3px;'>{iconElement}<span style='{valueStyle}'>{HtmlEscape(value)}</span>{cmdElement}</td>" +
                $"</tr>";
        }

        #endregion

        #region commands

        /// <summary>
        /// CompleteUpgrade is always available. The maintenance commands are returned only when
        /// there is no upgrade info or Debug is true, which matches when the dashboard renders
        /// links to them.
        /// </summary>
        public override IEnumerable<CustomDomainCommand> GetCommands(IConfigurationRequestContext context)
        {
            yield return GetCompleteUpgradeCommand(context);

            // Not meant for general consumption: Enable for manual fixing
            var updInfo = UpgradeInfo.Load(PermanentVault);
            // Debug of false or null both stop here once upgrade info exists.
            if (updInfo != null && updInfo.Debug != true)
                yield break;

            yield return GetEnableCkModulesCommand(context);
            yield return GetBlockScriptsCommand(context);
            yield return GetUnblockScriptsCommand(context);
            yield return GetRemoveInstallerCommand(context);
            yield return GetDisableTaskProcessingCommand(context);
            yield return GetRestoreTaskProcessingCommand(context);
            yield return GetUnregisterDomainNodeCommand(context);
        }

        /// <summary>
        /// Runs the full finish sequence. First it re-enables flagged modules and reinitializes.
        /// Then PDF conversions are retried and hierarchy tasks requeued, and both are logged but
        /// not fatal. Last it removes blockers, restores task concurrency, uninstalls the installer
        /// and removes its node.
        /// </summary>
        public CustomDomainCommand GetCompleteUpgradeCommand(IConfigurationRequestContext context)
        {
            return new CustomDomainCommand
            {
                DisplayName = dashCompleteUpgradeCmd,
                ID = "CompleteUpgrade",
                Execute = (c,o) =>
                {
                    var confChanged = false;
                    // The transaction runner wraps the configuration write; confChanged becomes
                    // true only if at least one module carried DisabledForUpgrade.
                    GetTransactionRunner().Run(v => { confChanged = EnableComplianceKitModulesDisabledForUpgrade(v); });
                    if (confChanged)
                    {
                        // Reinitialization runs only when configuration changed. The proxy's JSON
                        // response is deserialized, and its directives are forwarded to the client
                        // through the command output.
                        var resp = JsonConvert.DeserializeObject<PassThruResponse>(ReinitializeCkByExtensionMethod(PermanentVault));
                        foreach (var directive in resp.Directives)
                            o.Directives.Add(directive);
                    }

                    // A failure here is written to the event log as a warning and does not stop
                    // the upgrade from completing.
                    try
                    {
                        EnsureAllPendingPdfConversionsHaveATask();
                    }
                    catch(Exception ex)
                    {
                        SysUtils.ReportWarningToEventLog(SysUtils.DefaultEventSourceIdentifier, "", ex);
                    }

                    try
                    {
                        // Needs the backup written at install time; with no stored entries it
                        // returns immediately.
                        RequeueOrphanedHierarchyManagerTransitionTasks(PermanentVault);
                    }
                    catch (Exception ex)
                    {
                        SysUtils.ReportWarningToEventLog(SysUtils.DefaultEventSourceIdentifier, "", ex);
                    }

                    // Each undo step runs in its own transaction, so a failure in the second does
                    // not roll back the first.
                    GetTransactionRunner().Run(v => { RemoveBlockerScripts(v); });
                    GetTransactionRunner().Run(v => { RestoreCkTaskProcessing(v); });

                    // Removing the installer also unregisters the admin node; RemoveNode then
                    // drops the node from the open admin view.
                    RemoveInstallerApp(PermanentVault);

                    o.RemoveNode();
                },
                Blocking = true,
                Locations = new List<ICommandLocation>
                {
                    new DomainMenuCommandLocation()
                }
            };
        }

        /// <summary>
        /// Applies blocker scripts through the vault overload, which writes only when the handler
        /// count changes.
        /// </summary>
        public CustomDomainCommand GetBlockScriptsCommand(IConfigurationRequestContext context)
        {
            return new CustomDomainCommand
            {
                DisplayName = "Block Scripts",
                ID = "BlockScripts",
                Execute = (c,o) =>
                {
                    // The return value is ignored. Calling it when blockers already exist strips
                    // and re-adds them, so the count usually stays the same and nothing is
                    // written.
                    IncludeBlockerScripts(c.Vault);
                    o.RefreshDashboard();
                },
                Blocking = true,
                Locations = new List<ICommandLocation>
                {
                    new DomainMenuCommandLocation()
                }
            };
        }

        /// <summary>
        /// Removes every handler whose description matches the blocker name, then refreshes the
        /// dashboard rows.
        /// </summary>
        public CustomDomainCommand GetUnblockScriptsCommand(IConfigurationRequestContext context)
        {
            return new CustomDomainCommand
            {
                DisplayName = "Unblock Scripts",
                ID = "UnblockScripts",
                Execute = (c,o) =>
                {
                    RemoveBlockerScripts(c.Vault);
                    o.RefreshDashboard();
                },
                Blocking = true,
                Locations = new List<ICommandLocation>
                {
                    new DomainMenuCommandLocation()
                }
            };
        }

        /// <summary>
        /// Performs only the module step of CompleteUpgrade, leaving scripts, task processing and
        /// the installer as they are.
        /// </summary>
        public CustomDomainCommand GetEnableCkModulesCommand(IConfigurationRequestContext context)
        {
            return new CustomDomainCommand
            {
                DisplayName = "Enable Modules",
                ID = "EnableCkModules",
                Execute = (c,o) => {
                    var confChanged = false;
                    GetTransactionRunner().Run(v => { confChanged = EnableComplianceKitModulesDisabledForUpgrade(v); });
                    if (confChanged)
                    {
                        var resp = JsonConvert.DeserializeObject<PassThruResponse>(ReinitializeCkByExtensionMethod(PermanentVault));
                        foreach (var directive in resp.Directives)
                            o.Directives.Add(directive);
                    }

                    o.RefreshDashboard();
                },
                Blocking = true,
                Locations = new List<ICommandLocation>
                {
                    new DomainMenuCommandLocation()
                }
            };
        }

        /// <summary>
        /// DisplayName and ID both reuse the task type text "Uninstall". The command runs the same
        /// removal as the scheduled uninstall task but without first checking whether the app is
        /// installed.
        /// </summary>
        public CustomDomainCommand GetRemoveInstallerCommand(IConfigurationRequestContext context)
        {
            return new CustomDomainCommand
            {
                DisplayName = UninstallTaskType,
                ID = UninstallTaskType,
                Execute = (c,o) =>
                {
                    RemoveInstallerApp(PermanentVault);
                    o.RemoveNode();
                },
                Blocking = true,
                Locations = new List<ICommandLocation>
                {
                    new DomainMenuCommandLocation()
                }
            };
        }

        /// <summary>
        /// Sets concurrency to zero. DisableCkTaskProcessing returns early if it is already zero,
        /// so the stored backup is not overwritten.
        /// </summary>
        public CustomDomainCommand GetDisableTaskProcessingCommand(IConfigurationRequestContext context)
        {
            return new CustomDomainCommand
            {
                DisplayName = "Disable Task Processing",
                ID = "DisableTaskProcessing",
                Execute = (c,o) => {
                    DisableCkTaskProcessing(c.Vault);
                    o.RefreshDashboard();
                },
                Blocking = true,
                Locations = new List<ICommandLocation>
                {
                    new DomainMenuCommandLocation()
                }
            };;
        }

        /// <summary>
        /// Restores concurrency from the backup, using -1 when the backup holds 0 or no value.
        /// </summary>
        public CustomDomainCommand GetRestoreTaskProcessingCommand(IConfigurationRequestContext context)
        {
            return new CustomDomainCommand
            {
                DisplayName = "Restore Task Processing",
                ID = "RestoreTaskProcessing",
                Execute = (c,o) => {
                    RestoreCkTaskProcessing(c.Vault);
                    o.RefreshDashboard();
                },
                Blocking = true,
                Locations = new List<ICommandLocation>
                {
                    new DomainMenuCommandLocation()
                }
            };;
        }


        /// <summary>
        /// Removes only the admin node registration; no dashboard refresh is requested.
        /// </summary>
        public CustomDomainCommand GetUnregisterDomainNodeCommand(IConfigurationRequestContext context)
        {
            return new CustomDomainCommand
            {
                DisplayName = "Unregister Domain Node",
                ID = "UnregisterDomainNode",
                Execute = (c,o) => {
                    UnRegisterRootNode();
                },
                Blocking = true,
                Locations = new List<ICommandLocation>
                {
                    new DomainMenuCommandLocation()
                }
            };
        }
        #endregion

        #region Application handling

        /// <summary>
        /// The package file must sit in the process's current directory under CkAppFileName at
        /// install time.
        /// </summary>
        private void InstallComplianceKitApplication(Vault vault)
        {
            var appFilePath = Path.Combine(Directory.GetCurrentDirectory(), CkAppFileName);
            vault.CustomApplicationManagementOperations.InstallCustomApplication(appFilePath);
        }

        /// <summary>
        /// Uninstalls the application with this GUID and unregisters the domain node.
        /// IsInstallerAppInstalled checks the same GUID.
        /// </summary>
        private void RemoveInstallerApp(Vault vault)
        {
            vault.CustomApplicationManagementOperations.UninstallCustomApplication("{2740178F-038F-4E61-9A75-F4D1CF3E06DF}");
            UnRegisterRootNode();
        }

        /// <summary>
        /// Looks up this application's domain node reference and deletes the admin configuration
        /// named value stored under it in the registration namespace. After that, the node no
        /// longer appears in the admin tree. It always writes through PermanentVault.
        /// </summary>
        private void UnRegisterRootNode()
        {
            var regNs = this.AdminConfigurationsManager.RegistrationNamespace;
            var nodeId = this.AdminConfigurationsManager.GetNodeReference(
                new DomainNodeLocation(this)
            );

            var delNvsList = new Strings();
            // Index -1 appends to the Strings collection.
            delNvsList.Add(-1, nodeId);

            PermanentVault.NamedValueStorageOperations
                .RemoveNamedValues(MFNamedValueType.MFAdminConfiguration, regNs, delNvsList);
        }

        /// <summary>
        /// Used by the uninstall task so that a task run after the app is already gone does
        /// nothing.
        /// </summary>
        private bool IsInstallerAppInstalled(Vault vault)
        {
            var appGuid = Guid.Parse("2740178F-038F-4E61-9A75-F4D1CF3E06DF");
            var existingApp = CustomApplicationHelper.GetInstalledApplication(vault, appGuid);

            return existingApp != null;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Reads the embedded VBScript resource. The manifest name must match the assembly's
        /// default namespace plus the file name, or the stream will not be found.
        /// </summary>
        private string GetEventHandlerBlockerScript()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resourceName = "MFiles.ComplianceKit.Installer.EventHandlerBlockerScript.vbs";

            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Returns true only when the rebuilt list differs in length from the current one and has
        /// been written back to the vault.
        /// </summary>
        private bool IncludeBlockerScripts(Vault vault)
        {
            var currentEventHandlers = vault.ManagementOperations.GetEventHandlers();

            var newEventHandlers = IncludeBlockerScripts(currentEventHandlers);

            if (newEventHandlers.Count == currentEventHandlers.Count)
                return false;

            vault.ManagementOperations.SetEventHandlers(newEventHandlers);
            return true;
        }

        /// <summary>
        /// Builds a new list. Existing blockers are dropped first, so repeated calls do not stack
        /// them. Each non-extension-method handler whose description starts with
        /// "MFiles.ComplianceKit." but not with this app's own prefix gets an active blocker of the
        /// same event type inserted just before it. For example, [Ck(BeforeCheckIn), Other] becomes
        /// [Blocker(BeforeCheckIn), Ck, Other].
        /// </summary>
        private EventHandlers IncludeBlockerScripts(EventHandlers currentEventHandlers)
        {
            var script = GetEventHandlerBlockerScript();

            var newEventHandlers = new EventHandlers();
            foreach (EventHandler eh in currentEventHandlers)
            {
                if (eh.Description == GetBlockerScriptName()) // Script already included - remove it...
                    continue;

                // Handlers belonging to this application carry GetEventHandlerPrefix and are never
                // blocked.
                if (eh.EventType != MFEventHandlerType.MFEventHandlerVaultExtensionMethod &&
                    eh.Description.StartsWith("MFiles.ComplianceKit.") &&
                    false == eh.Description.StartsWith(GetEventHandlerPrefix()))
                {
                    newEventHandlers.Add(-1, new EventHandler
                    {
                        EventType = eh.EventType,
                        Active = true,
                        Description = GetBlockerScriptName(),
                        VBScript = script
                    });
                }

                // The original handler is always kept, after its blocker if one was added.
                newEventHandlers.Add(-1, eh);
            }

            return newEventHandlers;
        }

        /// <summary>
        /// Public vault overload; it writes only when at least one blocker was removed and reports
        /// whether it did.
        /// </summary>
        public bool RemoveBlockerScripts(Vault vault)
        {
            var currentEventHandlers = vault.ManagementOperations.GetEventHandlers();

            var newEventHandlers = RemoveBlockerScripts(currentEventHandlers);

            if (newEventHandlers.Count == currentEventHandlers.Count)
                return false;

            vault.ManagementOperations.SetEventHandlers(newEventHandlers);
            return true;
        }

        /// <summary>
        /// Keeps every handler whose description differs from the blocker name, in the original
        /// order.
        /// </summary>
        public EventHandlers RemoveBlockerScripts(EventHandlers currentEventHandlers)
        {
            var newEventHandlers = new EventHandlers();
            foreach (EventHandler eh in currentEventHandlers)
            {
                if (eh.Description != GetBlockerScriptName())
                {
                    newEventHandlers.Add(-1, eh);
                }
            }
            return newEventHandlers;
        }

        /// <summary>
        /// True as soon as one handler carries the blocker description.
        /// </summary>
        private bool AreBlockerScriptsInstalled(EventHandlers currentEventHandlers)
        {
            foreach (EventHandler eh in currentEventHandlers)
            {
                if (eh.Description == GetBlockerScriptName())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Blocker handlers are identified only by this description, built from this application's
        /// event handler prefix.
        /// </summary>
        private string GetBlockerScriptName()
        {
            return GetEventHandlerPrefix() + "BlockExecution";
        }

        #endregion

        #region Module operations

        /// <summary>
        /// Unloads every loaded module and flags it DisabledForUpgrade, so the enable step restores
        /// only modules this installer turned off. Modules already unloaded stay untouched. It
        /// saves only if something changed.
        /// </summary>
        private bool DisableComplianceKitModulesForUpgrade(Vault vault)
        {
            var conf = ComplianceKitConfiguration.Load(vault, ckConfNs);
            var changing = false;

            foreach(var mod in conf.Modules)
            {
                if(mod.Load)
                {
                    mod.Load = false;
                    mod.DisabledForUpgrade = true;
                    changing = true;
                }
            }

            if (false == changing)
                return false;

            conf.Save(vault, ckConfNs);
            return true;
        }

        /// <summary>
        /// Reloads only modules flagged DisabledForUpgrade and clears the flag. It returns false,
        /// without saving, when none were flagged, and callers then skip reinitialization.
        /// </summary>
        private bool EnableComplianceKitModulesDisabledForUpgrade(Vault vault)
        {
            var conf = ComplianceKitConfiguration.Load(vault, ckConfNs);
            var changing = false;

            foreach (var mod in conf.Modules)
            {
                if (mod.DisabledForUpgrade)
                {
                    mod.Load = true;
                    mod.DisabledForUpgrade = false;
                    changing = true;
                }
            }

            if (false == changing)
                return false;

            conf.Save(vault, ckConfNs);
            return true;
        }

        /// <summary>
        /// True as soon as one module carries the flag; the dashboard uses it to choose the module
        /// row state.
        /// </summary>
        private bool AreComplianceKitModulesDisabledForUpgrade(Vault vault)
        {
            var conf = ComplianceKitConfiguration.Load(vault, ckConfNs);
            var anyDisabled = false;

            foreach (var mod in conf.Modules)
            {
                if (mod.DisabledForUpgrade)
                {
                    anyDisabled = true;
                    return true;
                }
            }

            return anyDisabled;
        }

        /// <summary>
        /// Sends a reinitialize message to each of the two Compliance Kit broadcast queues that
        /// currently exist, so an install can reach either or both.
        /// </summary>
        private void ReinitializeCkByBroadcast(Vault vault)
        {
            var directive = new BroadcastDirective {
                GeneratedFromGuid = Guid.Empty.ToString(),
            };

            var taskQueues = vault.ApplicationTaskOperations
                .GetTaskQueues()
                .Cast<string>()
                .ToArray();

            // Send it off to the old (pre-CK 21.33) CK version reinit queue:
            if (taskQueues.Contains(CkBroadcastQueue20_10))
            {
                vault.ApplicationTaskOperations
                    .SendBroadcastMessage(CkBroadcastQueue20_10, ReinitTask20_10, directive.ToBytes());
            }

            // Send it off to the current CK reinit queue:
            if (taskQueues.Contains(CkBroadcastQueue21_12))
            {
                vault.ApplicationTaskOperations
                    .SendBroadcastMessage(CkBroadcastQueue21_12, ReinitTask21_12, directive.ToBytes());
            }
        }

        /// <summary>
        /// Sends the proxy a JSON array holding one method name and returns the raw response
        /// string, which CompleteUpgrade parses as a PassThruResponse.
        /// </summary>
        private string ReinitializeCkByExtensionMethod(Vault vault)
        {
            var request = new string[] {
                ExtMethod_ApplyConfiguration
            };

            return vault.ExtensionMethodOperations
                .ExecuteVaultExtensionMethod(Constants.VaultExtensionMethodProxy, JsonConvert.SerializeObject(request));
        }
        #endregion

        #region Task processing operations

        /// <summary>
        /// Saves the current settings under the backup key, sets MaxConcurrency to 0 and notifies
        /// instances. If concurrency is already 0 it returns early, so a second call cannot replace
        /// the backup with a 0 value.
        /// </summary>
        private void DisableCkTaskProcessing(Vault vault)
        {
            var ctrlSettings = TaskManagerControlSettings.LoadCustom(vault);
            if (ctrlSettings.MaxConcurrency == 0)
                return;

            // Done only once - idempotent
            ctrlSettings.Save(vault, NvsBackupKey);

            ctrlSettings.MaxConcurrency = 0;
            ctrlSettings.Save(vault);

            BroadcastTaskManagerSettingsChange(vault);
        }

        /// <summary>
        /// Writes the backup back as the active settings. For example, a backup of 4 restores 4,
        /// while a backup of 0 or no value becomes -1.
        /// </summary>
        private void RestoreCkTaskProcessing(Vault vault)
        {
            var ctrlSettings = TaskManagerControlSettings.LoadCustom(vault, NvsBackupKey);
            // If we didnt't disable it, we restore it to -1 == "let the server decide"
            if (ctrlSettings.MaxConcurrency == 0 || ctrlSettings.MaxConcurrency == null)
                ctrlSettings.MaxConcurrency = -1;

            ctrlSettings.Save(vault);

            BroadcastTaskManagerSettingsChange(vault);
        }

        /// <summary>
        /// Reads the active settings, not the backup.
        /// </summary>
        private bool IsCkTaskProcessingDisabled(Vault vault)
        {
            var ctrlSettings = TaskManagerControlSettings.LoadCustom(vault);
            return ctrlSettings.MaxConcurrency == 0;
        }

        /// <summary>
        /// Tells instances listening on the current queue to reload task manager settings; if that
        /// queue does not exist, no message is sent.
        /// </summary>
        private void BroadcastTaskManagerSettingsChange(Vault vault)
        {
            var taskQueues = vault.ApplicationTaskOperations
                .GetTaskQueues()
                .Cast<string>()
                .ToArray();

            // Send it off to the current CK task manager queue:
            if (taskQueues.Contains(CkBroadcastQueue21_12))
            {
                var directive = new BroadcastDirective
                {
                    GeneratedFromGuid = Guid.Empty.ToString(),
                };

                vault.ApplicationTaskOperations
                    .SendBroadcastMessage(CkBroadcastQueue21_12, TaskManagerSettingChangedBroadcast, directive.ToBytes());
            }
        }

        /// <summary>
        /// Returns the latest message ID of the current broadcast queue, or 0 when the queue is
        /// absent or the ID does not parse. M-Files API collections are 1-based, so index 1 holds
        /// the first entry.
        /// </summary>
        private long GetLastestCkBroadcastId(Vault vault)
        {
            var taskQueues = vault.ApplicationTaskOperations
                .GetTaskQueues()
                .Cast<string>()
                .ToArray();

            if (taskQueues.Contains(CkBroadcastQueue21_12))
            {
                var queueIds = new Strings();
                queueIds.Add(-1, CkBroadcastQueue21_12);

                var latestBroadcastMessageIds = vault.ApplicationTaskOperations
                    .GetLatestBroadcastMessageIdentifiers(queueIds);
                if (latestBroadcastMessageIds.Count > 0 &&
                    long.TryParse(latestBroadcastMessageIds[1], out long lastBroadcastId))
                {
                    return lastBroadcastId;
                }
            }

            return 0;
        }

        /// <summary>
        /// Builds one entry per server attachment seen in the last three minutes. It reads status
        /// broadcasts after earliestBroadcastId and matches each directive's GeneratedFromGuid to a
        /// ServerID. Each server keeps the highest-ID message, so messages 105 and 110 from one
        /// server leave 110's directive.
        /// </summary>
        private List<ReinitializationStatus> GetInstanceReinitializationStatus(Vault vault, long earliestBroadcastId = 0)
        {
            var vaultAttachments = vault.GetVaultServerAttachments();

            // Init return value:
            Dictionary<string, ReinitializationStatus> statuses = new Dictionary<string, ReinitializationStatus>();
            foreach (VaultServerAttachment attachment in vaultAttachments)
            {
                // Ignore stale attachments:
                if (attachment.LatestTimestamp.ToDateTime(DateTimeKind.Utc) < DateTime.UtcNow.AddMinutes(-3.0))
                    continue;

                statuses[attachment.ServerID] = new ReinitializationStatus { Attachment = attachment };
            }

            var taskQueues = vault.ApplicationTaskOperations
                    .GetTaskQueues()
                    .Cast<string>()
                    .ToArray();

            // Get status from messages in the relevant queue:
            if (taskQueues.Contains(CkBroadcastQueue21_12))
            {
                foreach (ApplicationBroadcastMessage message in vault.ApplicationTaskOperations.GetNewBroadcastMessages(CkBroadcastQueue21_12, earliestBroadcastId.ToString()))
                {
                    // Only status request and report messages are parsed.
                    if (message.BroadcastType != RequestStatusBroadcastType && message.BroadcastType != ReportStatusBroadcastType)
                        continue;

                    StatusBroadcastDirective directive;
                    try
                    {
                        directive = BroadcastDirective.Parse<StatusBroadcastDirective>(message.BroadcastData);
                    }catch(Exception ex)
                    {
                        // A message that fails to parse is skipped and does not affect any server
                        // entry.
                        continue;
                    }

                    ReinitializationStatus serverStatus;
                    // Messages from servers not in the live set are ignored.
                    if(statuses.TryGetValue(directive.GeneratedFromGuid, out serverStatus))
                    {
                        var broadcastId = long.Parse(message.BroadcastMessageID);
                        if(serverStatus.BroadcastId < broadcastId)
                        {
                            serverStatus.BroadcastId = broadcastId;
                            serverStatus.Directive = directive;
                        }
                    }
                }
            }

            return statuses.Values.ToList();
        }
        #endregion

        #region "Dangling logic"

        /// <summary>
        /// Asks the extension method proxy to run the named PDF retry operation; the response is
        /// not used.
        /// </summary>
        private void EnsureAllPendingPdfConversionsHaveATask()
        {
            var props = new string[]
            {
                "PDFProcessor.RetryPendingTargets"
            };

            PermanentVault.ExtensionMethodOperations
                .ExecuteVaultExtensionMethod(Constants.VaultExtensionMethodProxy, JsonConvert.SerializeObject(props));
        }

        // NOTE: Handles upgrade from CK < 24.10:
        // Prior to the content type hierarchy change, the CK24.10+ hierarchy manager input queue contains pending tasks state transition tasks.
        // The tasks are inadvertently deleted by the PDF processing queue when the content type is modified:
        private IEnumerable<TaskInfo<HierarchyManagerTaskDirective>> GetPendingOrActiveHierarchyManagerTransitionTasks(Vault vault)
        {
            // Stays null when the hierarchy manager queue does not exist or has no waiting or
            // in-progress tasks, in which case nothing is yielded.
            IEnumerable<ApplicationTaskInfo> pendingTasks = null;

            if (vault.ApplicationTaskOperations.GetTaskQueues().Cast<string>().ToArray().Contains(hierarchyManagerQueue))
            {
                // Both in-progress and waiting tasks are collected.
                var pendingTasksIDs = TaskHelper.GetTaskIDs(vault, hierarchyManagerQueue, MFTaskState.MFTaskStateInProgress, MFTaskState.MFTaskStateWaiting);
                if (pendingTasksIDs.Count > 0)
                {
                    pendingTasks = TaskHelper.GetTasks(vault, pendingTasksIDs);
                }
            }

            if (pendingTasks == null)
                yield break;

            foreach (var task in pendingTasks)
            {
                TaskInfo<HierarchyManagerTaskDirective> manager = null;
                try
                {
                    // Only tasks of the transition type are wrapped; a task that fails to parse is
                    // logged and skipped.
                    if (task.TaskType == hierarchyManagerTransitionTask)
                        manager = new TaskInfo<HierarchyManagerTaskDirective>(task);
                }
                catch (Exception ex)
                {
                    SysUtils.ReportWarningToEventLog(SysUtils.DefaultEventSourceIdentifier, $"Failed to parse hierarchy manager task '{task.TaskID}' for upgrade.", ex);
                    continue;
                }

                if (manager != null)
                    yield return manager;
            }
        }

        /// <summary>
        /// Stores one named value per task, with the task ID as key and its JSON as value. It
        /// writes only when at least one task was found.
        /// </summary>
        private void BackupPendingOrActiveHierarchyManagerTransitionTasks(Vault vault)
        {
            var nvs = new NamedValues();

            foreach (var task in GetPendingOrActiveHierarchyManagerTransitionTasks(vault))
            {
                nvs.set_Value(task.TaskId, task.ToJson());
            }

            if (nvs.Names.Count > 0)
                vault.NamedValueStorageOperations.SetNamedValues(hierarchyManagerBackupNvsType, hierarchyManagerBackupNvsNs, nvs);
        }

        /// <summary>
        /// Parses each backed-up task and checks it against the tasks now pending. An old task
        /// counts as present if a pending task has its ID or names it in RequeuedFrom. Otherwise it
        /// is requeued only when the triggering object is checked out to the current user. The
        /// backup entries are then all removed.
        /// </summary>
        private void RequeueOrphanedHierarchyManagerTransitionTasks(Vault vault)
        {
            var nvs = vault.NamedValueStorageOperations.GetNamedValues(hierarchyManagerBackupNvsType, hierarchyManagerBackupNvsNs);
            if (nvs.Names.Count < 1)
                return;

            var oldTasksSnapshot = new List<TaskInfo<HierarchyManagerTaskDirective>>();
            foreach (string key in nvs.Names)
            {
                var jsonTask = nvs.get_Value(key) as string;
                if (string.IsNullOrWhiteSpace(jsonTask))
                    continue;

                oldTasksSnapshot.Add(TaskInfo.Parse<HierarchyManagerTaskDirective>(jsonTask));
            }

            var newPendingTasksSnapshot = new List<TaskInfo<HierarchyManagerTaskDirective>>();
            newPendingTasksSnapshot.AddRange(GetPendingOrActiveHierarchyManagerTransitionTasks(vault));

            // At this point in time, we know there has been a queue deletion: 
            // Now, we need to determine which objects to re-queue the operation on by comparing the saved input snapshot with new input tasks snapshot:
            foreach (var oldTask in oldTasksSnapshot)
            {
                // Matching on RequeuedFrom keeps a second run from requeuing a task that was
                // already requeued.
                if (newPendingTasksSnapshot.Any(t => t.TaskId == oldTask.TaskId || t.Directive.RequeuedFrom == oldTask.TaskId))
                    continue;

                try
                {
                    var triggeringObjId = MFUtils.ParseObjIDString(oldTask.Directive.TriggeringObjId);
                    // Version -1 requests the latest version of the triggering object.
                    var triggeringObjVer = new ObjVer { Type = triggeringObjId.Type, ID = triggeringObjId.ID, Version = -1 };

                    ObjectVersion vd = vault.ObjectOperations.GetObjectInfo(triggeringObjVer, true, true);

                    // File is checked out to the current user:
                    if (vd.ObjectCheckedOutToThisUserOnAnyComputer)
                    {
                        // The directive is copied through a JSON round trip; RequeuedFrom records
                        // the old task ID for the check above.
                        var req = TaskDirective.Parse<HierarchyManagerTaskDirective>(oldTask.Directive.ToJson());
                        req.RequeueCount++;
                        req.RequeuedFrom = oldTask.TaskId;
                        req.GeneratedFromGuid = TaskManager.ServerId;
                        req.GeneratedFromGuid = TaskManager.ServerName;
                        var newTaskId = vault.ApplicationTaskOperations
                            .AddTask(hierarchyManagerQueue, 1, hierarchyManagerTransitionTask, req.ToBytes());
                        SysUtils.ReportInfoToEventLog(SysUtils.DefaultEventSourceIdentifier, $"Requeued hierarchy manager task '{oldTask.TaskId}' to '{newTaskId}' after upgrade.");
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one task is logged and the loop continues with the next.
                    SysUtils.ReportWarningToEventLog(SysUtils.DefaultEventSourceIdentifier, $"Failed to verify hierarchy manager task '{oldTask.TaskId}' success after upgrade.", ex);
                }
            }

            // If the input queue got cleaned up, so did the named values storage:
            vault.NamedValueStorageOperations.RemoveNamedValues(
                hierarchyManagerBackupNvsType,
                hierarchyManagerBackupNvsNs,
                nvs.Names
            );
        }
        #endregion

        #region Application broadcasing
        /// <summary>
        /// Each instance that receives the uninstall broadcast unregisters the domain node.
        /// </summary>
        [BroadcastProcessor(UninstallBroadcastType, FilterMode = BroadcastFilterMode.AllMessages)]
        public void HandleUninstallBroadcast(IBroadcastProcessingJob<BroadcastDirective> job)
        {
            UnRegisterRootNode();
        }
        #endregion

        #region Uninstall task handling
        /// <summary>
        /// Runs in a full transaction; the installed check makes a repeated or late task a no-op.
        /// </summary>
        [TaskProcessor(QueueId, UninstallTaskType, TransactionMode = TransactionMode.Full)]

        private void HandlerUninstallTask(ITaskProcessingJob<TaskDirective> job)
        {
            if(IsInstallerAppInstalled(job.Vault))
            {
                RemoveInstallerApp(job.Vault);
            }
        }
        #endregion

        #region Slightly less important properties:
        /// <summary>
        /// Not used: This application does not define any new metadata
        /// </summary>
        /// <param name="vault"></param>
        /// <returns></returns>
        protected override ValidationResultBase ValidateMetadataStructure(Vault vault)
        {
            // Returns an empty validation result, since no metadata structure is checked.
            return new ValidationResultForValidation();
        }

        /// <summary>
        /// Not used
        /// </summary>
        /// <param name="vault"></param>
        protected override void PopulateConfigurationObjects(Vault vault)
        {
        }

        /// <summary>
        /// The license string is ignored.
        /// </summary>
        public override void SetApplicationLicense(string license)
        {
            // Do nothing
        }

        public override MFApplicationLicenseStatus GetApplicationLicenseStatus(bool newlicense, string license)
        {
            // Reports a valid license for any input.
            return MFApplicationLicenseStatus.MFApplicationLicenseStatusValid;
        }

        public override string GetApplicationLicenseDetails(bool newlicense, string license)
        {
            return "The installer for Compliance Kit does not require a license." +
                Environment.NewLine + Environment.NewLine +
                "Please install the Compliance Kit license for the main application.";
        }
        #endregion
    }

}
