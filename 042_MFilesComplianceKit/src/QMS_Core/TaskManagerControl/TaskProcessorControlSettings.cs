using System;
using System.Runtime.Serialization;
using MFiles.VAF.AppTasks;

namespace MFiles.ComplianceKit.QMS_Core.TaskManagerControl
{
	/// <summary>
	/// Task manager process settings that can be configured via the UI and stored in the NVS.
	/// </summary>
	[DataContract]
	public class TaskProcessorControlSettings
	{
		/// <summary>
		/// The type of task these settings are for.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public string TaskType { get; set; }

		/// <summary>
		/// Number of minutes before we should attempt to restore a task from its 'processing' state to its 'waiting' state, if it has been processing for more than the timeout value.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? RestoreToWaitingTimeoutInMinutes { get; set; } = 2;

		/// <summary>
		/// The maximum number of attempts a task can be retried before being considered a failure.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? MaxRetries { get; set; }

		/// <summary>
		/// The maximum number of attempts a task can be requeued before being considered a failure.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? MaxRequeues { get; set; }

		/// <summary>
		/// The interval between progress updates.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? ProgressUpdateIntervalSeconds { get; set; }

		/// <summary>
		/// The number of seconds to wait after a task needs to be requeued before the task is moved back to the queue.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? RequeueDelaySeconds { get; set; }

		/// <summary>
		/// Loads the processor settings based on the given task processor.
		/// </summary>
		public static TaskProcessorControlSettings Load(TaskProcessor taskProcessor)
		{
			// Interval values below are truncated to whole seconds by the int casts.
			var settings = taskProcessor.GetSettings();
			return new TaskProcessorControlSettings()
			{
				TaskType = taskProcessor.Type,
				MaxRetries = settings.MaxRetries,
				MaxRequeues = settings.MaxRequeues,
				ProgressUpdateIntervalSeconds = ((int)settings.ProgressUpdateInterval.TotalSeconds),
				RequeueDelaySeconds = ((int)settings.RequeueDelay.TotalSeconds),
				RestoreToWaitingTimeoutInMinutes = settings.RestoreToWaitingTimeoutInMinutes
			};
		}

		/// <summary>
		/// Applies these settings to the given processor (modifies the current settings for the given processor).
		/// Note that not all settings might be updated (i.e. if something is marked read-only).
		/// </summary>
		public void Apply(TaskProcessor taskProcessor)
		{
			// Values are changed on a settings object from the processor and only take effect
			// through the UpdateSettings call at the end.
			var settings = taskProcessor.GetSettings();
			
			// Each null value keeps the processor's current setting, so only the values that were
			// given are changed.
			settings.MaxRetries = this.MaxRetries ?? settings.MaxRetries;
			settings.MaxRequeues = this.MaxRequeues ?? settings.MaxRequeues;
			settings.RestoreToWaitingTimeoutInMinutes = this.RestoreToWaitingTimeoutInMinutes ?? settings.RestoreToWaitingTimeoutInMinutes;

			// Interval values are whole seconds and are turned back into TimeSpan only when they
			// are given.
			if (this.ProgressUpdateIntervalSeconds != null)
				settings.ProgressUpdateInterval = TimeSpan.FromSeconds(ProgressUpdateIntervalSeconds.Value);
			if (this.RequeueDelaySeconds != null)
				settings.RequeueDelay = TimeSpan.FromSeconds(RequeueDelaySeconds.Value);
			
			// Should be safe to apply while running.
			taskProcessor.UpdateSettings(settings);
		}
	}
}
