using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MFiles.VAF.AppTasks;
using MFiles.VAF.Common;
using MFilesAPI;
using Newtonsoft.Json;

namespace MFiles.ComplianceKit.QMS_Core.TaskManagerControl
{
	/// <summary>
	/// Task manager settings that can be configured via the UI and stored in the NVS.
	/// </summary>
	[DataContract]
	public class TaskManagerControlSettings
	{
		/// <summary>
		/// The NVS type we store settings in.
		/// </summary>
		public const MFNamedValueType NvsType = MFNamedValueType.MFSystemAdminConfiguration;

		/// <summary>
		/// The NVS namespace name we store settings in.
		/// </summary>
		public const string NvsNs = "M-Files.ComplianceKit.TaskManager";

		/// <summary>
		/// The default NVS key name we store settings in.
		/// </summary>
		public const string NvsKey = "settings";

		/// <summary>
		/// How long do we wait in seconds between each processing round.
		/// </summary>
		[DataMember(EmitDefaultValue =false)]
		public int? ProcessingIntervalSeconds { get; set; }

		/// <summary>
		/// The maximum number of tasks processed concurrently across all queues.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? MaxConcurrency { get; set; }

		/// <summary>
		/// The settings for each queue.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public List<QueueProcessorControlSettings> Queues { get; set; } = new List<QueueProcessorControlSettings>();
		
		/// <summary>
		/// Loads the task manager settings based on the given task manager.
		/// </summary>
		public static TaskManagerControlSettings Load(TaskManager taskManager)
		{
			// Processing interval seconds are truncated by the int cast, so 1.5 seconds loads as
			// 1.
			return new TaskManagerControlSettings()
			{
				MaxConcurrency = taskManager.MaxConcurrency,
				ProcessingIntervalSeconds = (int) taskManager.ProcessingInterval.TotalSeconds,
				Queues = taskManager.GetQueues()
					.Select(q => QueueProcessorControlSettings.Load(q))
					.ToList()
			};
		}

		/// <summary>
		/// Loads custom settings stored in the given vault's NVS (using the given key).
		/// Returns default settings if unable to do so.
		/// </summary>
		/// <param name="vault">The vault.</param>
		/// <param name="key">The NVS key to use. Defaults to the default key ('settings').</param>
		public static TaskManagerControlSettings LoadCustom(MFilesAPI.Vault vault, string key = null)
		{
			// A null, empty or whitespace key falls back to the default key, so Load and Save
			// agree on where settings live.
			if (string.IsNullOrWhiteSpace(key))
				key = TaskManagerControlSettings.NvsKey;

			// The whole namespace is read and then checked for the key, so an absent key yields
			// default settings rather than an exception.
			var nvs = vault.NamedValueStorageOperations.GetNamedValues(TaskManagerControlSettings.NvsType, NvsNs);
			if (nvs.Contains(key))
			{
				// A value that is not a string becomes null here and is treated like an empty
				// value, giving defaults.
				var json = nvs[key] as string;
				if (string.IsNullOrWhiteSpace(json) == false)
				{
					try
					{
						// Malformed JSON is swallowed and default settings are returned, so a
						// corrupt stored value never stops loading.
						return JsonConvert.DeserializeObject<TaskManagerControlSettings>(json);
					}
					catch (Exception)
					{
						// Fallthru.
					}
				}
			}

			// Default settings carry an empty Queues list and null manager-level values, so
			// applying them changes nothing at the manager level.
			return new TaskManagerControlSettings();
		}

		/// <summary>
		/// Saves these settings to the given vault's NVS (using the given key).
		/// </summary>
		/// <param name="vault">The vault.</param>
		/// <param name="key">The NVS key to use. Defaults to the default key ('settings').</param>
		public void Save(Vault vault, string key = null)
		{
			if (string.IsNullOrWhiteSpace(key))
				key = TaskManagerControlSettings.NvsKey;

			var nvs = new NamedValues();
			// The JSON serializer writes null properties too, so a saved null reads back as null
			// and later means "keep the current value" when applied.
			nvs[key] = JsonConvert.SerializeObject(this);
			// Only this key is written into the namespace.
			vault.NamedValueStorageOperations.SetNamedValues(NvsType, NvsNs, nvs);
		}

		/// <summary>
		/// Applies these settings to the given manager (modifies the current settings for the given manager).
		/// Note that not all settings might be updated (i.e. if something is marked read-only).
		/// </summary>
		public void Apply(TaskManager taskManager)
		{
			// A null MaxConcurrency keeps the manager's current value.
			taskManager.MaxConcurrency = this.MaxConcurrency ?? taskManager.MaxConcurrency;
			if (this.Queues != null)
			{
				var queues = taskManager.GetQueues();
				foreach (var q in this.Queues)
				{
					// Queue IDs are matched case-insensitively; stored settings for queues the
					// manager does not have are skipped.
					var queue = queues.FirstOrDefault(x => x.Id.Equals(q.Queue, StringComparison.InvariantCultureIgnoreCase));
					if (queue != null)
						q.Apply(queue);
				}
			}
			// Note: manager will handle re-initialization if needed (because the queues enabled/disabled state changed)
		}
	}
}
