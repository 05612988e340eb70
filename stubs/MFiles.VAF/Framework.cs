// Stand-in for the vault application framework (MFiles.VAF.*), written from the calls the vault
// applications make, plus the vault server's part in hosting one: VaultApplicationBase's
// Install/Start/Uninstall/ExecuteCommand/ProcessTasks/ProcessBroadcasts drive the application as
// the server would.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using MFiles.VAF.AppTasks;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.Configuration.Domain.Dashboards;
using MFiles.VAF.Configuration.Interfaces;
using MFiles.VAF.AdminConfigurations;
using MFilesAPI;
using Newtonsoft.Json;

namespace MFiles.VAF
{
    /// <summary>The application's definition (from its package).</summary>
    public class ApplicationDefinition
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public Version Version { get; set; }
    }

    public abstract class ValidationResultBase
    {
        public virtual bool IsValid => true;
    }

    public class ValidationResultForValidation : ValidationResultBase { }

    /// <summary>Runs work against the vault in one transaction (the stand-in vault has none: it runs directly).</summary>
    public class TransactionRunner
    {
        readonly Vault vault;

        internal TransactionRunner(Vault vault) { this.vault = vault; }

        public void Run(Action<Vault> work) { work(vault); }
    }

    /// <summary>The base of a vault application, and the server's side of hosting it.</summary>
    public abstract class VaultApplicationBase
    {
        readonly TaskManager taskManager = new TaskManager();

        public Vault PermanentVault { get; private set; }

        public TaskManager TaskManager => taskManager;

        protected VaultApplicationBase()
        {
            ApplicationDefinition = new ApplicationDefinition { Guid = GetType().GUID, Name = GetType().Namespace, Version = GetType().Assembly.GetName().Version };
        }

        /// <summary>Name and version come from the application's assembly.</summary>
        public ApplicationDefinition ApplicationDefinition { get; set; }

        public AdminConfigurationManager AdminConfigurationsManager { get; private set; }

        public TransactionRunner GetTransactionRunner() => new TransactionRunner(PermanentVault);

        protected virtual void InstallApplication(Vault vault) { }

        protected virtual void UninstallApplication(Vault vault)
        {
            AdminConfigurationsManager?.Unregister();
        }

        /// <summary>Registers the task queues and the application's admin node.</summary>
        protected virtual void StartApplication()
        {
            foreach (var queue in TaskQueueIds())
                PermanentVault.ApplicationTaskOperations.RegisterTaskQueue(queue);
            PermanentVault.ApplicationTaskOperations.RegisterTaskQueue(GetType().Namespace + ".core.broadcast");
            AdminConfigurationsManager.Register(this);
        }

        /// <summary>The prefix of the descriptions of the event handlers this application installs.</summary>
        protected virtual string GetEventHandlerPrefix() => GetType().Namespace + ".";

        protected virtual ValidationResultBase ValidateMetadataStructure(Vault vault) => new ValidationResultForValidation();

        protected virtual void PopulateConfigurationObjects(Vault vault) { }

        public virtual void SetApplicationLicense(string license) { }

        public virtual MFApplicationLicenseStatus GetApplicationLicenseStatus(bool newlicense, string license)
            => MFApplicationLicenseStatus.MFApplicationLicenseStatusNotInstalled;

        public virtual string GetApplicationLicenseDetails(bool newlicense, string license) => "";

        IEnumerable<string> TaskQueueIds()
        {
            return GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
                .Where(f => f.IsLiteral && f.GetCustomAttribute<TaskQueueAttribute>() != null)
                .Select(f => (string)f.GetRawConstantValue());
        }

        // ---- The server's part ----

        void Attach(Vault vault)
        {
            PermanentVault = vault;
            if (AdminConfigurationsManager == null) AdminConfigurationsManager = new AdminConfigurationManager(vault);
        }

        /// <summary>Installs the application into the vault (the server runs InstallApplication).</summary>
        public void Install(Vault vault)
        {
            Attach(vault);
            InstallApplication(vault);
        }

        /// <summary>Starts the application in the vault (the server runs StartApplication).</summary>
        public void Start(Vault vault)
        {
            Attach(vault);
            StartApplication();
        }

        /// <summary>Uninstalls the application (the server runs UninstallApplication).</summary>
        public void Uninstall(Vault vault)
        {
            Attach(vault);
            UninstallApplication(vault);
        }

        /// <summary>Runs one admin command as the admin client would, returning the client operations it asked for.</summary>
        public ClientOperations ExecuteCommand(string commandId, IConfigurationRequestContext context = null)
        {
            context = context ?? new ConfigurationRequestContext(PermanentVault);
            var command = ((ConfigurableVaultApplicationBaseCore)this).GetCommandsForHost(context).FirstOrDefault(c => c.ID == commandId)
                          ?? throw new InvalidOperationException("No command '" + commandId + "'.");
            var operations = new ClientOperations();
            command.Execute(context, operations);
            return operations;
        }

        /// <summary>Runs the waiting tasks that are due through the [TaskProcessor] methods; returns how many ran.</summary>
        public int ProcessTasks(DateTime nowUtc)
        {
            int ran = 0;
            foreach (var m in Methods<TaskProcessorAttribute>())
            {
                var a = m.GetCustomAttribute<TaskProcessorAttribute>();
                foreach (var task in PermanentVault.ApplicationTaskOperations.FindTasks(a.QueueId, MFTaskState.MFTaskStateWaiting)
                             .Where(t => t.TaskType == a.TaskType && t.ActivationTimestamp <= nowUtc))
                {
                    task.State = MFTaskState.MFTaskStateInProgress;
                    var jobType = m.GetParameters()[0].ParameterType;
                    var job = Activator.CreateInstance(typeof(TaskProcessingJob<>).MakeGenericType(jobType.GetGenericArguments()[0]),
                        BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { PermanentVault, task }, null);
                    try
                    {
                        m.Invoke(this, new[] { job });
                        task.State = MFTaskState.MFTaskStateCompleted;
                    }
                    catch (TargetInvocationException)
                    {
                        task.State = MFTaskState.MFTaskStateFailed;
                        throw;
                    }
                    ran++;
                }
            }
            return ran;
        }

        /// <summary>Hands the queue's broadcast messages after the given ID to the matching [BroadcastProcessor] methods.</summary>
        public int ProcessBroadcasts(string queueId, string afterMessageId = "0")
        {
            int ran = 0;
            foreach (ApplicationBroadcastMessage message in PermanentVault.ApplicationTaskOperations.GetNewBroadcastMessages(queueId, afterMessageId))
            {
                foreach (var m in Methods<BroadcastProcessorAttribute>().Where(m => m.GetCustomAttribute<BroadcastProcessorAttribute>().BroadcastType == message.BroadcastType))
                {
                    var directiveType = m.GetParameters()[0].ParameterType.GetGenericArguments()[0];
                    var job = Activator.CreateInstance(typeof(BroadcastProcessingJob<>).MakeGenericType(directiveType),
                        BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { PermanentVault, message }, null);
                    m.Invoke(this, new[] { job });
                    ran++;
                }
            }
            return ran;
        }

        IEnumerable<MethodInfo> Methods<T>() where T : Attribute
        {
            return GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.GetCustomAttribute<T>() != null);
        }
    }

    /// <summary>Internal step between the base and the configurable base (commands for the host).</summary>
    public abstract class ConfigurableVaultApplicationBaseCore : VaultApplicationBase
    {
        internal abstract IEnumerable<CustomDomainCommand> GetCommandsForHost(IConfigurationRequestContext context);
    }
}

namespace MFiles.VAF.Core
{
    /// <summary>A vault application with a configuration of type TConfig and an admin domain node.</summary>
    public abstract class ConfigurableVaultApplicationBase<TConfig> : ConfigurableVaultApplicationBaseCore where TConfig : class, new()
    {
        public TConfig Configuration { get; set; } = new TConfig();

        public virtual string GetName(IConfigurationRequestContext context) => GetType().Namespace;

        public virtual ConfigurationDomain.Capabilities GetCapabilities() => ConfigurationDomain.Capabilities.None;

        public virtual string GetDashboardContent(IConfigurationRequestContext context) => "";

        public virtual IEnumerable<CustomDomainCommand> GetCommands(IConfigurationRequestContext context) => Enumerable.Empty<CustomDomainCommand>();

        internal override IEnumerable<CustomDomainCommand> GetCommandsForHost(IConfigurationRequestContext context) => GetCommands(context);
    }
}

namespace MFiles.VAF.Common
{
    public static class SysUtils
    {
        public const string DefaultEventSourceIdentifier = "M-Files VAF";

        /// <summary>Event log entries (the stand-in keeps them in memory and writes them to the trace).</summary>
        public static readonly List<string> EventLog = new List<string>();

        public static void ReportWarningToEventLog(string source, string message, Exception ex = null)
            => Write("Warning", source, message, ex);

        public static void ReportInfoToEventLog(string source, string message)
            => Write("Info", source, message, null);

        static void Write(string level, string source, string message, Exception ex)
        {
            string line = level + " [" + source + "] " + message + (ex == null ? "" : " " + ex.Message);
            lock (EventLog) EventLog.Add(line);
            Trace.WriteLine(line);
        }
    }

    public static class MFUtils
    {
        public static bool IsMFilesNotFoundError(Exception ex)
        {
            for (; ex != null; ex = ex.InnerException)
                if (ex is COMException c && c.ErrorCode == MFErrors.NotFound) return true;
            return false;
        }

        /// <summary>Parses "type-id" (e.g. "0-123").</summary>
        public static ObjID ParseObjIDString(string objId)
        {
            var parts = (objId ?? "").Split('-');
            if (parts.Length != 2 || !int.TryParse(parts[0], out int type) || !int.TryParse(parts[1], out int id))
                throw new FormatException("Not an object ID: '" + objId + "'.");
            return new ObjID { Type = type, ID = id };
        }

        public static bool IsValidLicenseStatus(MFApplicationLicenseStatus status)
            => status == MFApplicationLicenseStatus.MFApplicationLicenseStatusValid;
    }
}

namespace MFiles.VAF.Configuration
{
    public abstract class LicenseContentBase
    {
        public MFApplicationLicenseStatus LicenseStatus { get; set; } = MFApplicationLicenseStatus.MFApplicationLicenseStatusNotInstalled;
    }

    public class ModuleValidationException : Exception
    {
        public ModuleValidationException(string message, List<string> errorModules) : base(message) { ErrorModules = errorModules; }
        public List<string> ErrorModules { get; }
    }

    /// <summary>Marks a class of constants as a value list referenced by alias.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property)]
    public class MFValueListAttribute : Attribute
    {
        public string RefMember { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class MFValueListItemAttribute : Attribute { }
}

namespace MFiles.VAF.Configuration.AdminConfigurations
{
    public interface IConfigurationRequestContext
    {
        Vault Vault { get; }
    }

    public class ConfigurationRequestContext : IConfigurationRequestContext
    {
        public ConfigurationRequestContext(Vault vault) { Vault = vault; }
        public Vault Vault { get; }
    }

    /// <summary>Where the application's node sits in the admin tree.</summary>
    public class DomainNodeLocation
    {
        public DomainNodeLocation(VaultApplicationBase application) { Application = application; }
        public VaultApplicationBase Application { get; }
    }

}

namespace MFiles.VAF.AdminConfigurations
{
    using MFiles.VAF.Configuration.AdminConfigurations;

    /// <summary>Keeps the admin tree's node registrations in the vault's named value storage.</summary>
    public class AdminConfigurationManager
    {
        const MFNamedValueType RegistrationType = MFNamedValueType.MFAdminConfiguration;
        readonly Vault vault;

        public AdminConfigurationManager(Vault vault) { this.vault = vault; }

        public string RegistrationNamespace => "M-Files.VAF.AdminConfigurations.Registrations";

        public string GetNodeReference(DomainNodeLocation location)
            => "node:" + location.Application.GetType().FullName;

        internal void Register(VaultApplicationBase application)
        {
            var nv = new NamedValues();
            nv[GetNodeReference(new DomainNodeLocation(application))] = application.GetType().FullName;
            vault.NamedValueStorageOperations.SetNamedValues(RegistrationType, RegistrationNamespace, nv);
        }

        internal void Unregister() { }

        /// <summary>Whether the application's node is registered.</summary>
        public bool IsRegistered(VaultApplicationBase application)
            => vault.NamedValueStorageOperations.GetNamedValues(RegistrationType, RegistrationNamespace)
                   .Contains(GetNodeReference(new DomainNodeLocation(application)));
    }
}

namespace MFiles.VAF.Configuration.Interfaces
{
    public static class ConfigurationDomain
    {
        [Flags]
        public enum Capabilities { None = 0, Configuration = 1, Logging = 2, Licensing = 4, Dashboard = 16, Commands = 32 }
    }
}

namespace MFiles.VAF.Configuration.Interfaces.Domain
{
    public interface ICommandLocation { }
}

namespace MFiles.VAF.Configuration.Domain
{
    using MFiles.VAF.Configuration.Interfaces.Domain;

    public enum ClientDirectiveType { Void = 0, RefreshDashboard = 1, RemoveNode = 2 }

    public interface IClientDirective
    {
        ClientDirectiveType Type { get; }
    }

    public class DomainMenuCommandLocation : ICommandLocation { }

    /// <summary>What a command asks the admin client to do.</summary>
    public class ClientOperations
    {
        public List<IClientDirective> Directives { get; } = new List<IClientDirective>();
        public bool DashboardRefreshed { get; private set; }
        public bool NodeRemoved { get; private set; }

        public void RefreshDashboard() { DashboardRefreshed = true; }

        public void RemoveNode() { NodeRemoved = true; }
    }

    public class CustomDomainCommand
    {
        public string ID { get; set; }
        public string DisplayName { get; set; }
        public Action<IConfigurationRequestContext, ClientOperations> Execute { get; set; }
        public bool Blocking { get; set; }
        public List<ICommandLocation> Locations { get; set; } = new List<ICommandLocation>();
    }
}

namespace MFiles.VAF.Configuration.Domain.Dashboards
{
    public abstract class DashboardContentBase
    {
        public abstract string ToHtml();
    }

    public class DashboardCustomContent : DashboardContentBase
    {
        readonly string html;

        public DashboardCustomContent(string html) { this.html = html; }

        public override string ToHtml() => html;
    }

    /// <summary>An admin dashboard page.</summary>
    public class StatusDashboard
    {
        readonly List<DashboardContentBase> contents = new List<DashboardContentBase>();

        public int RefreshInterval { get; set; }

        public void AddContent(DashboardContentBase content) { contents.Add(content); }

        public override string ToString()
        {
            var sb = new StringBuilder("<div class='dashboard'");
            if (RefreshInterval > 0) sb.Append(" data-refresh-interval='").Append(RefreshInterval).Append("'");
            sb.Append(">");
            foreach (var c in contents) sb.Append(c.ToHtml());
            return sb.Append("</div>").ToString();
        }
    }
}
