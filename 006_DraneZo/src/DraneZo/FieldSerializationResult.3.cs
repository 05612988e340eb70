/*
 * Collects the outcome of serializing one field: a status plus sets of warning and error messages.
 * A new result starts at Success. AddMessage and MergeFrom only move the status to a greater
 * FieldSerializationStatus value, so the most severe level reported so far is kept. The
 * three-argument constructor instead assigns its status outright. Messages go into hash sets, so
 * repeated text is stored once, and only Warning and Error messages are recorded; a message sent
 * under any other status can change at most the status.
 */
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Returns Field Serialization result.
    /// </summary>
    public class FieldSerializationResult
    {
        private FieldSerializationStatus status;

        private readonly string fieldFullName;

        /// <summary>
        /// Both sets are created once in the parameterless constructor and the public properties
        /// return these same instances, so callers can add to them directly.
        /// </summary>
        private readonly HashSet<string> warningMessages;

        private readonly HashSet<string> errorMessages;

        internal FieldSerializationResult()
        {
            this.warningMessages = new HashSet<string>();
            this.errorMessages = new HashSet<string>();
            this.SetStatus(FieldSerializationStatus.Success);
        }

        internal FieldSerializationResult(string fullName) : this()
        {
            this.fieldFullName = fullName;
        }

        /// <summary>
        /// The status is assigned rather than compared; the chained constructors have just set
        /// Success, so the given status simply replaces it. For example, Error with "x" gives
        /// status Error and ErrorMessages {"x"}.
        /// </summary>
        internal FieldSerializationResult(string fullName, FieldSerializationStatus status, string message) : this(fullName)
        {
            this.SetStatus(status);
            if (status == FieldSerializationStatus.Warning)
            {
                this.WarningMessages.Add(message);
            }

            if (status == FieldSerializationStatus.Error)
            {
                this.ErrorMessages.Add(message);
            }
        }

        /// <summary>
        /// AcroFormFieldSerializationStatus of field processing.
        /// </summary>
        public FieldSerializationStatus FieldSerializationStatus
        {
            get
            {
                return this.status;
            }
        }

        private void SetStatus(FieldSerializationStatus status)
        {
            this.status = status;
        }

        /// <summary>
        /// Field name in fully qualified form in appropriate format.
        /// </summary>
        public string FieldFullName
        {
            get
            {
                return this.fieldFullName;
            }
        }

        /// <summary>
        /// Warning messages collection.
        /// </summary>
        public HashSet<string> WarningMessages
        {
            get
            {
                return this.warningMessages;
            }
        }

        /// <summary>
        /// Error messages collection.
        /// </summary>
        public HashSet<string> ErrorMessages
        {
            get
            {
                return this.errorMessages;
            }
        }

        internal void AddMessage(FieldSerializationStatus status, string message)
        {
            // The comparison uses the enum's underlying values. If Error ranks above Warning, a
            // Warning added after an Error leaves the status at Error but still stores the warning
            // text.
            if (status > this.FieldSerializationStatus)
            {
                this.SetStatus(status);
            }

            if (status == FieldSerializationStatus.Warning)
            {
                this.WarningMessages.Add(message);
            }

            if (status == FieldSerializationStatus.Error)
            {
                this.ErrorMessages.Add(message);
            }
        }

        internal void MergeFrom(FieldSerializationResult fieldSerializationResult)
        {
            // A null result is ignored, and status and messages stay unchanged.
            if (fieldSerializationResult == null)
            {
                return;
            }

            // Same max rule as AddMessage. Messages are then copied into this object's sets, where
            // text already present is not added twice.
            if (fieldSerializationResult.FieldSerializationStatus > this.FieldSerializationStatus)
            {
                this.SetStatus(fieldSerializationResult.FieldSerializationStatus);
            }

            foreach (var warn in fieldSerializationResult.WarningMessages)
            {
                this.WarningMessages.Add(warn);
            }

            foreach (var error in fieldSerializationResult.ErrorMessages)
            {
                this.ErrorMessages.Add(error);
            }
        }
    }
}
