// Stand-in for the framework's task and broadcast layer (MFiles.VAF.AppTasks): directives
// serialized as JSON, task manager, task queue/processor settings, processor attributes and jobs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using MFilesAPI;
using Newtonsoft.Json;

namespace MFiles.VAF.AppTasks
{
    public enum TransactionMode { Unsafe = 0, Hybrid = 1, Full = 2 }

    public enum BroadcastFilterMode { AllMessages = 0, FromOtherServersOnly = 1, FromThisServerOnly = 2 }

    [DataContract]
    public class TaskDirective
    {
        [DataMember(EmitDefaultValue = false)]
        public string GeneratedFromGuid { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int RequeueCount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string RequeuedFrom { get; set; }

        public string ToJson() => JsonConvert.SerializeObject(this);

        public byte[] ToBytes() => Encoding.UTF8.GetBytes(ToJson());

        public static T Parse<T>(string json) where T : TaskDirective => JsonConvert.DeserializeObject<T>(json);

        public static T Parse<T>(byte[] data) where T : TaskDirective
            => data == null || data.Length == 0 ? null : Parse<T>(Encoding.UTF8.GetString(data));
    }

    [DataContract]
    public class BroadcastDirective : TaskDirective
    {
        public static new T Parse<T>(byte[] data) where T : BroadcastDirective
            => data == null || data.Length == 0 ? null : JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data));
    }

    /// <summary>A task with its parsed directive.</summary>
    public class TaskInfo<TDirective> where TDirective : TaskDirective
    {
        public TaskInfo() { }

        public TaskInfo(ApplicationTaskInfo info)
        {
            TaskId = info.TaskID;
            QueueId = info.QueueID;
            TaskType = info.TaskType;
            State = info.State;
            Directive = TaskDirective.Parse<TDirective>(info.TaskData);
        }

        public string TaskId { get; set; }
        public string QueueId { get; set; }
        public string TaskType { get; set; }
        public MFTaskState State { get; set; }
        public TDirective Directive { get; set; }

        public string ToJson() => JsonConvert.SerializeObject(this);
    }

    public static class TaskInfo
    {
        public static TaskInfo<T> Parse<T>(string json) where T : TaskDirective => JsonConvert.DeserializeObject<TaskInfo<T>>(json);
    }

    public static class TaskHelper
    {
        public static List<string> GetTaskIDs(Vault vault, string queueId, params MFTaskState[] states)
            => vault.ApplicationTaskOperations.FindTasks(queueId, states).Select(t => t.TaskID).ToList();

        public static IEnumerable<ApplicationTaskInfo> GetTasks(Vault vault, IEnumerable<string> taskIds)
            => taskIds.Select(id => vault.ApplicationTaskOperations.GetTaskInfo(id)).ToList();
    }

    public class TaskProcessorSettings
    {
        public int MaxConcurrency { get; set; } = 1;
        public int MaxRetries { get; set; } = 3;
        public int MaxRequeues { get; set; } = 10;
        public int RestoreToWaitingTimeoutInMinutes { get; set; } = 60;
        public TimeSpan ProgressUpdateInterval { get; set; } = TimeSpan.FromSeconds(10);
        public TimeSpan RequeueDelay { get; set; } = TimeSpan.FromSeconds(30);
        public bool Enabled { get; set; } = true;
    }

    public class TaskQueueSettings
    {
        public bool Enabled { get; set; } = true;
        public TimeSpan BroadcastPollInterval { get; set; } = TimeSpan.FromSeconds(10);
        public TimeSpan TaskPollInterval { get; set; } = TimeSpan.FromSeconds(10);
        public int MaxConcurrency { get; set; } = 1;
    }

    public class TaskProcessor
    {
        TaskProcessorSettings settings = new TaskProcessorSettings();

        public TaskProcessor(string type) { Type = type; }

        public string Type { get; }

        public TaskProcessorSettings GetSettings() => new TaskProcessorSettings
        {
            MaxConcurrency = settings.MaxConcurrency, MaxRetries = settings.MaxRetries, MaxRequeues = settings.MaxRequeues,
            RestoreToWaitingTimeoutInMinutes = settings.RestoreToWaitingTimeoutInMinutes, ProgressUpdateInterval = settings.ProgressUpdateInterval,
            RequeueDelay = settings.RequeueDelay, Enabled = settings.Enabled
        };

        public void UpdateSettings(TaskProcessorSettings newSettings) { settings = newSettings; }
    }

    public interface ITaskQueueProcessor
    {
        string Id { get; }
        TaskQueueSettings GetSettings();
        void UpdateSettings(TaskQueueSettings settings);
        IEnumerable<TaskProcessor> GetTaskProcessors();
    }

    public class TaskQueueProcessor : ITaskQueueProcessor
    {
        readonly List<TaskProcessor> processors = new List<TaskProcessor>();
        TaskQueueSettings settings = new TaskQueueSettings();

        public TaskQueueProcessor(string id, IEnumerable<string> taskTypes)
        {
            Id = id;
            processors.AddRange(taskTypes.Select(t => new TaskProcessor(t)));
        }

        public string Id { get; }
        public TaskQueueSettings GetSettings() => settings;
        public void UpdateSettings(TaskQueueSettings newSettings) { settings = newSettings; }
        public IEnumerable<TaskProcessor> GetTaskProcessors() => processors;
    }

    /// <summary>The application's task manager.</summary>
    public class TaskManager
    {
        readonly List<ITaskQueueProcessor> queues = new List<ITaskQueueProcessor>();

        public int MaxConcurrency { get; set; } = -1;
        public TimeSpan ProcessingInterval { get; set; } = TimeSpan.FromSeconds(10);
        public string ServerId { get; set; } = Guid.NewGuid().ToString("B").ToUpperInvariant();
        public string ServerName { get; set; } = Environment.MachineName;

        public IEnumerable<ITaskQueueProcessor> GetQueues() => queues;

        /// <summary>Adds a task that becomes due at the activation time (now when none is given).</summary>
        public string AddTask(Vault vault, string queueId, string taskType, TaskDirective directive = null, DateTime? activationTimestamp = null)
        {
            return vault.ApplicationTaskOperations.AddTask(queueId, taskType, directive?.ToBytes() ?? new byte[0],
                activationTimestamp ?? DateTime.UtcNow);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TaskQueueAttribute : Attribute
    {
        public MFTaskQueueProcessingBehavior Behavior { get; set; } = MFTaskQueueProcessingBehavior.MFProcessingBehaviorConcurrent;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class TaskProcessorAttribute : Attribute
    {
        public TaskProcessorAttribute(string queueId, string taskType) { QueueId = queueId; TaskType = taskType; }
        public string QueueId { get; }
        public string TaskType { get; }
        public TransactionMode TransactionMode { get; set; } = TransactionMode.Unsafe;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class BroadcastProcessorAttribute : Attribute
    {
        public BroadcastProcessorAttribute(string broadcastType) { BroadcastType = broadcastType; }
        public string BroadcastType { get; }
        public BroadcastFilterMode FilterMode { get; set; }
    }

    public interface ITaskProcessingJob<out TDirective> where TDirective : TaskDirective
    {
        Vault Vault { get; }
        TDirective Directive { get; }
        ApplicationTaskInfo Task { get; }
    }

    public interface IBroadcastProcessingJob<out TDirective> where TDirective : BroadcastDirective
    {
        Vault Vault { get; }
        TDirective Directive { get; }
        ApplicationBroadcastMessage Message { get; }
    }

    class TaskProcessingJob<TDirective> : ITaskProcessingJob<TDirective> where TDirective : TaskDirective
    {
        internal TaskProcessingJob(Vault vault, ApplicationTaskInfo task)
        {
            Vault = vault;
            Task = task;
            Directive = TaskDirective.Parse<TDirective>(task.TaskData);
        }

        public Vault Vault { get; }
        public TDirective Directive { get; }
        public ApplicationTaskInfo Task { get; }
    }

    class BroadcastProcessingJob<TDirective> : IBroadcastProcessingJob<TDirective> where TDirective : BroadcastDirective
    {
        internal BroadcastProcessingJob(Vault vault, ApplicationBroadcastMessage message)
        {
            Vault = vault;
            Message = message;
            Directive = BroadcastDirective.Parse<TDirective>(message.BroadcastData);
        }

        public Vault Vault { get; }
        public TDirective Directive { get; }
        public ApplicationBroadcastMessage Message { get; }
    }
}
