using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MFiles.VAF.AppTasks;

namespace MFiles.ComplianceKit.QMS_Core.TaskManagerControl
{
	/// <summary>
	/// Task queue settings that can be configured via the UI and stored in the NVS.
	/// </summary>
	[DataContract]
	public class QueueProcessorControlSettings
	{
		/// <summary>
		/// The name of the queue these settings apply to.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public string Queue { get; set; }

		/// <summary>
		/// The maximum number of tasks processed concurrently across all processors.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? MaxConcurrency { get; set; } = 1;

		/// <summary>
		/// Wait time in seconds between polling for new broadcast directives.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? BroadcastPollIntervalSeconds { get; set; }

		/// <summary>
		/// Wait time in seconds between polling for new queued tasks.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? TaskPollIntervalSeconds { get; set; }

		/// <summary>
		/// Per-task processor settings.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public List<TaskProcessorControlSettings> Tasks { get; set; } = new List<TaskProcessorControlSettings>();
		
		/// <summary>
		/// Loads the processor settings based on the given task processor.
		/// </summary>
		public static QueueProcessorControlSettings Load(ITaskQueueProcessor queue)
		{
			// Seconds are cast to int, so fractional parts are dropped; an interval of 2.9 seconds
			// loads as 2.
			var settings = queue.GetSettings();
			return new QueueProcessorControlSettings()
			{
				Queue = queue.Id,
				MaxConcurrency = settings.MaxConcurrency,
				BroadcastPollIntervalSeconds = (int) settings.BroadcastPollInterval.TotalSeconds,
				TaskPollIntervalSeconds = (int) settings.TaskPollInterval.TotalSeconds,
				Tasks = queue.GetTaskProcessors()
					.Select(p => TaskProcessorControlSettings.Load(p))
					.ToList(),
			};
		}

		/// <summary>
		/// Applies these settings to the given queue (modifies the current settings for the given queue).
		/// Note that not all settings might be updated (i.e. if something is marked read-only).
		/// </summary>
		public void Apply(ITaskQueueProcessor queue)
		{
			var currentSettings = queue.GetSettings();
			// A null MaxConcurrency keeps the queue's current value rather than clearing it.
			currentSettings.MaxConcurrency = this.MaxConcurrency ?? currentSettings.MaxConcurrency;

			// Null interval values leave the current interval untouched, so partially filled
			// settings only change what they name.
			if (this.BroadcastPollIntervalSeconds != null)
				currentSettings.BroadcastPollInterval = TimeSpan.FromSeconds(BroadcastPollIntervalSeconds.Value);
			if (this.TaskPollIntervalSeconds != null)
				currentSettings.TaskPollInterval = TimeSpan.FromSeconds(TaskPollIntervalSeconds.Value);
			
			if (this.Tasks != null)
			{
				var taskProcessors = queue.GetTaskProcessors();
				foreach (var t in this.Tasks)
				{
					// Task types are matched case-insensitively; entries naming a type the queue
					// does not have are ignored without error.
					var taskProcessor = taskProcessors.FirstOrDefault(p => p.Type.Equals(t.TaskType, StringComparison.InvariantCultureIgnoreCase));
					if (taskProcessor != null)
						t.Apply(taskProcessor);
				}
			}
			// Note: manager will handle re-initialization if needed (because the queues enabled/disabled state changed)
		}
	}
}
