using System;
using System.Collections.Generic;
using MFiles.VAF.AppTasks;
using MFiles.VAF.Common;
using MFiles.VAF.Configuration;
using System.Runtime.Serialization;

namespace MFiles.ComplianceKit.QMS_Core
{
	/// <summary>
	/// Represents the status of a particular app server instance.
	/// </summary>
	public class CkStatus
	{
		/// <summary>
		/// The identifier for this object.
		/// </summary>
		public string Identifier { get; set; }

		/// <summary>
		/// Timestamp when the instance came online (before automatic application validation was performed).
		/// </summary>
		public DateTime OnlineSince { get; set; } = DateTime.UtcNow;

		/// <summary>
		/// Whether the license is considered valid (note that <see cref="ApplyLastTriggered"/> might be more recent and a silent re-initialization might be taking place since then).
		/// </summary>
		public bool ValidLicense { get; set; }

		/// <summary>
		/// The last time a silent re-initialization was triggered.
		/// Note that this might still be running in the background.
		/// </summary>
		public DateTime ApplyLastTriggered { get; set; }
		
		/// <summary>
		/// The last time we re-initialized the application.
		/// </summary>
		public DateTime LastReinitializationAttempt { get; set; }

		/// <summary>
		/// The last time the application was successfully initialized.
		/// </summary>
		public DateTime LastInitialized { get; set; }

		/// <summary>
		/// List of modules that failed to initialize last time.
		/// </summary>
		public List<string> ErrorModules { get; set; }

		/// <summary>
		/// If the last reinitialization attempt failed, this contains the details of the exception.
		/// </summary>
		public string ReinitializationErrorMessage { get; set; }

		/// <summary>
		/// If the last reinitialization attempt failed, this contains the stack trace of the exception.
		/// </summary>
		public string ReinitializationErrorStack { get; set; }
		
		/// <summary>
		/// Was the processing of tasks (e.g. due to workflow or approval transitions) paused?
		/// </summary>
		public bool TaskProcessingPaused { get; set; }

		/// <summary>
		/// Were the modules disabled for an upgrade?
		/// </summary>
		public bool ModulesDisabledForUpgrade { get; set; }

		/// <summary>
		/// Called when an instance is set to be reinitializing.
		/// </summary>
		/// <param name="viaBroadcast">Whether this reinitialization was caused by a broadcast directive (true) or manually via the API (false).</param>
		public void SetReinitializing(bool viaBroadcast)
		{
			// Clearing the error fields first means a stale failure from an earlier attempt is
			// never reported against this new one.
			this.LastReinitializationAttempt = DateTime.UtcNow;
			this.ErrorModules = null;
			this.ReinitializationErrorMessage = null;
			this.ReinitializationErrorStack = null;
			// Only a manual trigger through the API updates ApplyLastTriggered; a broadcast
			// reinitialization leaves the original trigger time in place.
			if (viaBroadcast == false)
				this.ApplyLastTriggered = DateTime.UtcNow;
		}

		/// <summary>
		/// Called when an instance is successfully initialized.
		/// </summary>
		/// <param name="license">The license.</param>
		public void SetInitialized(LicenseContentBase license, ModuleValidationException moduleException)
		{
			// A null license counts as invalid, so ValidLicense is false whenever no license
			// content was supplied.
			this.ValidLicense = (license != null && MFUtils.IsValidLicenseStatus(license.LicenseStatus));
			this.LastInitialized = DateTime.UtcNow;
			// ErrorModules is only overwritten when there is an exception; otherwise it keeps
			// whatever SetReinitializing left, which is null after a normal reinitialization
			// cycle.
			if (moduleException != null)
				this.ErrorModules = moduleException.ErrorModules;
		}

		/// <summary>
		/// Called when a reinitialization attempt fails.
		/// </summary>
		/// <param name="ex">The error.</param>
		public void SetReinitialzationError(Exception ex)
		{
			// Rejecting null here keeps the message and stack fields from being set from a missing
			// exception.
			if (ex == null)
				throw new ArgumentNullException(nameof(ex));
			this.ReinitializationErrorMessage = ex.Message;
			this.ReinitializationErrorStack = ex.StackTrace;
		}

		/// <summary>
		/// Returns a clone of the status.
		/// </summary>
		public CkStatus Clone()
		{
			// The copy is shallow: ErrorModules is the same list instance as in the source, so
			// changing the list through either object changes both.
			return new CkStatus()
			{
				Identifier = this.Identifier,
				OnlineSince = this.OnlineSince,
				ValidLicense = this.ValidLicense,
				ApplyLastTriggered = this.ApplyLastTriggered,
				LastReinitializationAttempt = this.LastReinitializationAttempt,
				LastInitialized = this.LastInitialized,
				ErrorModules = this.ErrorModules,
				ReinitializationErrorMessage = this.ReinitializationErrorMessage,
				ReinitializationErrorStack = this.ReinitializationErrorStack,
				ModulesDisabledForUpgrade = this.ModulesDisabledForUpgrade,
				TaskProcessingPaused = this.TaskProcessingPaused,
			};
		}
	}

	/// <summary>
	/// A directive for broadcasting a <see cref="CkStatus"/> object.
	/// </summary>
	[DataContract]
	public class StatusBroadcastDirective
		: BroadcastDirective
	{
		/// <summary>
		/// The status object.
		/// </summary>
		[DataMember]
		public CkStatus InstanceStatus { get; set; }
	}
}
