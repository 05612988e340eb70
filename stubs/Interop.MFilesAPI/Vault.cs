// Stand-in for the vault API "MFilesAPI": an in-memory vault (named value storage, event handlers,
// custom applications, task queues and broadcasts, extension methods, objects, server
// attachments) with the members the vault applications call. Collections are 1-based, and
// Add(-1, x) appends, as in the COM API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace MFilesAPI
{
    public enum MFNamedValueType
    {
        MFUserDefinedValue = 0,
        MFConfigurationValue = 1,
        MFSystemAdminConfiguration = 2,
        MFAdminConfiguration = 3,
        MFNamedValueTypeM_FilesAdminConfigurations = 4,
        MFNamedValueTypeMFExtensionApplication = 5,
        MFNamedValueTypeTransient = 6,
        MFNamedValueTypeSystemData = 7
    }

    public enum MFEventHandlerType
    {
        MFEventHandlerBeforeCheckInChanges = 0,
        MFEventHandlerAfterCheckInChanges = 1,
        MFEventHandlerVaultExtensionMethod = 2,
        MFEventHandlerBeforeSetProperties = 3,
        MFEventHandlerAfterSetProperties = 4
    }

    public enum MFTaskState { MFTaskStateWaiting = 0, MFTaskStateInProgress = 1, MFTaskStateCompleted = 2, MFTaskStateFailed = 3, MFTaskStateCanceled = 4 }

    public enum MFTaskQueueProcessingBehavior { MFProcessingBehaviorInvalid = 0, MFProcessingBehaviorConcurrent = 1, MFProcessingBehaviorSequential = 2 }

    public enum MFApplicationLicenseStatus { MFApplicationLicenseStatusNotInstalled = 0, MFApplicationLicenseStatusInstalled = 1, MFApplicationLicenseStatusValid = 2, MFApplicationLicenseStatusInvalid = 3 }

    public enum MFCustomApplicationType { MFCustomApplicationTypeUnknown = 0, MFCustomApplicationTypeClient = 1, MFCustomApplicationTypeServer = 2, MFCustomApplicationTypeCustom = 3 }

    /// <summary>Errors the vault raises; the HRESULT of "not found" is 0x80040001.</summary>
    public static class MFErrors
    {
        public const int NotFound = -2147221503;

        internal static COMException NotFoundError(string what) => new COMException("Not found: " + what, NotFound);
    }

    /// <summary>1-based collection with Add(-1, item) appending.</summary>
    public class MFCollection<T> : IEnumerable
    {
        internal readonly List<T> Items = new List<T>();

        public int Count => Items.Count;

        public T this[int index]
        {
            get { return Items[index - 1]; }
            set { Items[index - 1] = value; }
        }

        public void Add(int index, T item)
        {
            if (index == -1) Items.Add(item); else Items.Insert(index - 1, item);
        }

        public void Remove(int index) { Items.RemoveAt(index - 1); }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Strings : MFCollection<string> { }

    public class EventHandler
    {
        public MFEventHandlerType EventType { get; set; }
        public bool Active { get; set; }
        public string Description { get; set; }
        public string VBScript { get; set; }
    }

    public class EventHandlers : MFCollection<EventHandler> { }

    public class NamedValues
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.Ordinal);

        public object this[string name]
        {
            get { return values.TryGetValue(name, out var v) ? v : null; }
            set { values[name] = value; }
        }

        public object get_Value(string name) => this[name];

        public void set_Value(string name, object value) { this[name] = value; }

        public bool Contains(string name) => values.ContainsKey(name);

        public Strings Names
        {
            get
            {
                var s = new Strings();
                foreach (var k in values.Keys) s.Add(-1, k);
                return s;
            }
        }

        internal IEnumerable<KeyValuePair<string, object>> All => values;
    }

    public class CustomApplication
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string MasterApplication { get; set; } = "";
        public MFCustomApplicationType ApplicationType { get; set; } = MFCustomApplicationType.MFCustomApplicationTypeServer;
        public bool Enabled { get; set; } = true;
    }

    public class CustomApplications : MFCollection<CustomApplication> { }

    public class Timestamp
    {
        readonly DateTime utc;

        public Timestamp(DateTime utc) { this.utc = DateTime.SpecifyKind(utc, DateTimeKind.Utc); }

        public DateTime ToDateTime(DateTimeKind kind) => kind == DateTimeKind.Local ? utc.ToLocalTime() : utc;
    }

    public class VaultServerAttachment
    {
        public string ServerID { get; set; }
        public Timestamp LatestTimestamp { get; set; }
    }

    public class VaultServerAttachments : MFCollection<VaultServerAttachment> { }

    public class ApplicationBroadcastMessage
    {
        public string BroadcastMessageID { get; internal set; }
        public string QueueID { get; internal set; }
        public string BroadcastType { get; internal set; }
        public byte[] BroadcastData { get; internal set; }
    }

    public class ApplicationBroadcastMessages : MFCollection<ApplicationBroadcastMessage> { }

    public class ApplicationTaskInfo
    {
        public string TaskID { get; internal set; }
        public string QueueID { get; internal set; }
        public string TaskType { get; internal set; }
        public byte[] TaskData { get; internal set; }
        public MFTaskState State { get; set; }
        public DateTime ActivationTimestamp { get; internal set; }
    }

    public class ObjID
    {
        public int Type { get; set; }
        public int ID { get; set; }
    }

    public class ObjVer
    {
        public int Type { get; set; }
        public int ID { get; set; }
        public int Version { get; set; }
    }

    public class ObjectVersion
    {
        public ObjVer ObjVer { get; set; }
        public bool ObjectCheckedOutToThisUserOnAnyComputer { get; set; }
    }

    /// <summary>An in-memory vault.</summary>
    public class Vault
    {
        public Vault()
        {
            ManagementOperations = new VaultManagementOperations();
            CustomApplicationManagementOperations = new VaultCustomApplicationManagementOperations();
            ApplicationTaskOperations = new VaultApplicationTaskOperations();
            NamedValueStorageOperations = new VaultNamedValueStorageOperations();
            ExtensionMethodOperations = new VaultExtensionMethodOperations();
            ObjectOperations = new VaultObjectOperations();
        }

        public VaultManagementOperations ManagementOperations { get; }
        public VaultCustomApplicationManagementOperations CustomApplicationManagementOperations { get; }
        public VaultApplicationTaskOperations ApplicationTaskOperations { get; }
        public VaultNamedValueStorageOperations NamedValueStorageOperations { get; }
        public VaultExtensionMethodOperations ExtensionMethodOperations { get; }
        public VaultObjectOperations ObjectOperations { get; }

        /// <summary>The server instances attached to the vault (filled by the host).</summary>
        public VaultServerAttachments ServerAttachments { get; } = new VaultServerAttachments();

        public VaultServerAttachments GetVaultServerAttachments()
        {
            var copy = new VaultServerAttachments();
            foreach (VaultServerAttachment a in ServerAttachments) copy.Add(-1, a);
            return copy;
        }
    }

    public class VaultManagementOperations
    {
        readonly List<EventHandler> handlers = new List<EventHandler>();

        public EventHandlers GetEventHandlers()
        {
            var c = new EventHandlers();
            foreach (var h in handlers) c.Add(-1, h);
            return c;
        }

        public void SetEventHandlers(EventHandlers eventHandlers)
        {
            handlers.Clear();
            foreach (EventHandler h in eventHandlers) handlers.Add(h);
        }
    }

    public class VaultCustomApplicationManagementOperations
    {
        readonly Dictionary<string, CustomApplication> apps = new Dictionary<string, CustomApplication>(StringComparer.OrdinalIgnoreCase);

        static string Key(string id) => id.Trim('{', '}');

        public CustomApplication GetCustomApplication(string applicationID)
        {
            if (!apps.TryGetValue(Key(applicationID), out var app)) throw MFErrors.NotFoundError("application " + applicationID);
            return app;
        }

        /// <summary>The enabled applications.</summary>
        public CustomApplications GetCustomApplications()
        {
            var c = new CustomApplications();
            foreach (var a in apps.Values.Where(a => a.Enabled)) c.Add(-1, a);
            return c;
        }

        /// <summary>Installs an application package (a zip with AppDef.xml: guid, name, version).</summary>
        public void InstallCustomApplication(string applicationPackagePath)
        {
            if (!File.Exists(applicationPackagePath)) throw MFErrors.NotFoundError(applicationPackagePath);
            using (var zip = ZipFile.OpenRead(applicationPackagePath))
            {
                var entry = zip.Entries.FirstOrDefault(e => string.Equals(e.Name, "AppDef.xml", StringComparison.OrdinalIgnoreCase));
                if (entry == null) throw new InvalidDataException("The application package has no AppDef.xml.");
                var doc = new XmlDocument { XmlResolver = null };
                using (var s = entry.Open()) doc.Load(s);
                var app = new CustomApplication
                {
                    ID = Key(doc.SelectSingleNode("/application/guid")?.InnerText ?? throw new InvalidDataException("AppDef.xml has no guid.")),
                    Name = doc.SelectSingleNode("/application/name")?.InnerText,
                    Version = doc.SelectSingleNode("/application/version")?.InnerText,
                    MasterApplication = doc.SelectSingleNode("/application/master-application-guid")?.InnerText ?? ""
                };
                apps[app.ID] = app;
            }
        }

        /// <summary>Registers an installed application (for the host).</summary>
        public void AddInstalledApplication(CustomApplication app) { apps[Key(app.ID)] = app; }

        public void UninstallCustomApplication(string applicationID)
        {
            if (!apps.Remove(Key(applicationID))) throw MFErrors.NotFoundError("application " + applicationID);
        }
    }

    public class VaultApplicationTaskOperations
    {
        readonly List<string> queues = new List<string>();
        readonly List<ApplicationBroadcastMessage> broadcasts = new List<ApplicationBroadcastMessage>();
        readonly List<ApplicationTaskInfo> tasks = new List<ApplicationTaskInfo>();
        long nextBroadcastId = 1, nextTaskId = 1;

        /// <summary>Creates a task queue (done by the applications' host when it registers them).</summary>
        public void RegisterTaskQueue(string queueId)
        {
            if (!queues.Contains(queueId)) queues.Add(queueId);
        }

        public Strings GetTaskQueues()
        {
            var s = new Strings();
            foreach (var q in queues) s.Add(-1, q);
            return s;
        }

        void CheckQueue(string queueId)
        {
            if (!queues.Contains(queueId)) throw MFErrors.NotFoundError("task queue " + queueId);
        }

        public void SendBroadcastMessage(string queueId, string broadcastType, byte[] data)
        {
            CheckQueue(queueId);
            broadcasts.Add(new ApplicationBroadcastMessage
            {
                BroadcastMessageID = (nextBroadcastId++).ToString(),
                QueueID = queueId,
                BroadcastType = broadcastType,
                BroadcastData = data
            });
        }

        /// <summary>The latest message ID of each queue ("" for a queue without messages).</summary>
        public Strings GetLatestBroadcastMessageIdentifiers(Strings queueIds)
        {
            var s = new Strings();
            foreach (string q in queueIds)
                s.Add(-1, broadcasts.LastOrDefault(b => b.QueueID == q)?.BroadcastMessageID ?? "");
            return s;
        }

        /// <summary>The messages of the queue after the given message ID.</summary>
        public ApplicationBroadcastMessages GetNewBroadcastMessages(string queueId, string latestProcessedMessageId)
        {
            CheckQueue(queueId);
            long.TryParse(latestProcessedMessageId, out long after);
            var c = new ApplicationBroadcastMessages();
            foreach (var b in broadcasts.Where(b => b.QueueID == queueId && long.Parse(b.BroadcastMessageID) > after)) c.Add(-1, b);
            return c;
        }

        public string AddTask(string queueId, int priority, string taskType, byte[] data)
        {
            return AddTask(queueId, taskType, data, DateTime.UtcNow);
        }

        /// <summary>Adds a task that becomes due at the activation time.</summary>
        public string AddTask(string queueId, string taskType, byte[] data, DateTime activationUtc)
        {
            CheckQueue(queueId);
            var t = new ApplicationTaskInfo
            {
                TaskID = (nextTaskId++).ToString(),
                QueueID = queueId,
                TaskType = taskType,
                TaskData = data,
                State = MFTaskState.MFTaskStateWaiting,
                ActivationTimestamp = activationUtc
            };
            tasks.Add(t);
            return t.TaskID;
        }

        public IEnumerable<ApplicationTaskInfo> FindTasks(string queueId, params MFTaskState[] states)
        {
            return tasks.Where(t => t.QueueID == queueId && (states.Length == 0 || states.Contains(t.State))).ToList();
        }

        public ApplicationTaskInfo GetTaskInfo(string taskId)
        {
            return tasks.FirstOrDefault(t => t.TaskID == taskId) ?? throw MFErrors.NotFoundError("task " + taskId);
        }
    }

    public class VaultNamedValueStorageOperations
    {
        readonly Dictionary<string, NamedValues> store = new Dictionary<string, NamedValues>();

        static string Key(MFNamedValueType type, string ns) => (int)type + "|" + ns;

        public NamedValues GetNamedValues(MFNamedValueType type, string ns)
        {
            var copy = new NamedValues();
            if (store.TryGetValue(Key(type, ns), out var nv))
                foreach (var kv in nv.All) copy[kv.Key] = kv.Value;
            return copy;
        }

        /// <summary>Writes the given values; other names in the namespace keep theirs.</summary>
        public void SetNamedValues(MFNamedValueType type, string ns, NamedValues namedValues)
        {
            if (!store.TryGetValue(Key(type, ns), out var nv)) store[Key(type, ns)] = nv = new NamedValues();
            foreach (var kv in namedValues.All) nv[kv.Key] = kv.Value;
        }

        public void RemoveNamedValues(MFNamedValueType type, string ns, Strings names)
        {
            if (!store.TryGetValue(Key(type, ns), out var nv)) return;
            var keep = new NamedValues();
            var gone = new HashSet<string>(names.Items);
            foreach (var kv in nv.All) if (!gone.Contains(kv.Key)) keep[kv.Key] = kv.Value;
            store[Key(type, ns)] = keep;
        }
    }

    public class VaultExtensionMethodOperations
    {
        readonly Dictionary<string, Func<string, string>> methods = new Dictionary<string, Func<string, string>>();

        /// <summary>Installs a vault extension method (for the host).</summary>
        public void Register(string methodIdentifier, Func<string, string> method) { methods[methodIdentifier] = method; }

        public string ExecuteVaultExtensionMethod(string methodIdentifier, string input)
        {
            if (!methods.TryGetValue(methodIdentifier, out var m)) throw MFErrors.NotFoundError("extension method " + methodIdentifier);
            return m(input);
        }
    }

    public class VaultObjectOperations
    {
        readonly List<ObjectVersion> objects = new List<ObjectVersion>();

        /// <summary>Adds an object version (for the host).</summary>
        public void Add(ObjectVersion version) { objects.Add(version); }

        /// <summary>Version -1 gives the latest version.</summary>
        public ObjectVersion GetObjectInfo(ObjVer objVer, bool latestVersion, bool updateFromServer)
        {
            var matches = objects.Where(o => o.ObjVer.Type == objVer.Type && o.ObjVer.ID == objVer.ID
                                             && (objVer.Version == -1 || latestVersion || o.ObjVer.Version == objVer.Version)).ToList();
            if (matches.Count == 0) throw MFErrors.NotFoundError("object " + objVer.Type + "-" + objVer.ID);
            return matches.OrderBy(o => o.ObjVer.Version).Last();
        }
    }
}
