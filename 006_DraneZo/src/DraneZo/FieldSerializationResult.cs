/*
 * Accumulates the outcome of serializing one named field: a status that can only rise, by the
 * enum's numeric order, through ReportStatus and MergeFrom, plus warning and error message sets.
 * Callers report problems as they occur and fold other results in with MergeFrom, so the status
 * ends at the highest value seen.
 */
using System.Collections.Generic;

namespace DraneZo
{
	/// <summary>
	/// Represents the result of serializing a PDF form field.
	/// </summary>
	/// <remarks>
	/// Created by internal serialization subroutines for internal usage.
	/// </remarks>
	public class FieldSerializationResult
	{
        private FieldSerializationStatus fieldSerializationStatus;

        internal FieldSerializationResult()
		{
            // Starts at Success; both message sets start empty, never null.
            this.fieldSerializationStatus = FieldSerializationStatus.Success;
			this.WarningMessages = new HashSet<string>();
			this.ErrorMessages = new HashSet<string>();

		}

		internal FieldSerializationResult(string fieldFullName) : this()
        {
			this.FieldFullName = fieldFullName;
		}

		internal FieldSerializationResult(
			string fieldFullName,
			FieldSerializationStatus fieldSerializationStatus,
			string message
			) 
			: this(fieldFullName)
		{
			// Sets the status directly rather than comparing, since nothing has been reported yet.
			SetFieldSerializationStatus(fieldSerializationStatus);

			// A message passed with any status other than Warning or Error is not stored.
			if (fieldSerializationStatus == FieldSerializationStatus.Warning)
				this.WarningMessages.Add(message);
			if (fieldSerializationStatus == FieldSerializationStatus.Error)
				this.ErrorMessages.Add(message);
		}

		public FieldSerializationStatus FieldSerializationStatus { get => fieldSerializationStatus; }

        private void SetFieldSerializationStatus(
			FieldSerializationStatus value
			)
        {
            this.fieldSerializationStatus = value;
        }

		public string FieldFullName { get; }

		public HashSet<string> WarningMessages { get; }

		public HashSet<string> ErrorMessages { get; }

		internal void ReportStatus(
			FieldSerializationStatus fieldSerializationStatus,
			string message
			)
		{
			// Compares numeric enum values; an equal or lower status keeps the current one, but
			// its message is still recorded below.
			if (fieldSerializationStatus > this.FieldSerializationStatus)
				SetFieldSerializationStatus(fieldSerializationStatus);

			if (fieldSerializationStatus == FieldSerializationStatus.Warning)
				this.WarningMessages.Add(message);
			if (fieldSerializationStatus == FieldSerializationStatus.Error)
				this.ErrorMessages.Add(message);
		}

		internal void MergeFrom(FieldSerializationResult other)
        {
			// A null result merges as nothing.
			if (other == null)
				return;

			// Only status and messages merge; the other result's FieldFullName is not copied.
			if (other.FieldSerializationStatus > this.FieldSerializationStatus)
				SetFieldSerializationStatus(other.FieldSerializationStatus);

			foreach (var message in other.WarningMessages)
				this.WarningMessages.Add(message);

			foreach (var message in other.ErrorMessages)
				this.ErrorMessages.Add(message);
        }
	}
}
