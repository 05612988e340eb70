using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Represents information about the field serialization status (JSON Format).
    /// </summary>
    public class FieldSerializationResult
    {
        private FieldSerializationStatus _status;
        private readonly string _fieldFullName;
        private readonly HashSet<string> _warningMessages;
        private readonly HashSet<string> _errorMessages;

        /// <summary>
        /// A new result starts as Success with empty message sets.
        /// </summary>
        internal FieldSerializationResult()
        {
            _warningMessages = new HashSet<string>();
            _errorMessages = new HashSet<string>();
            SetStatus(FieldSerializationStatus.Success);
        }

        internal FieldSerializationResult(string fieldFullName)
            : this()
        {
            _fieldFullName = fieldFullName;
        }

        /// <summary>
        /// The status is set directly here. A message that comes with any status other than Warning
        /// or Error is discarded.
        /// </summary>
        internal FieldSerializationResult(string fieldFullName, FieldSerializationStatus status, string message)
            : this(fieldFullName)
        {
            SetStatus(status);

            if (status == FieldSerializationStatus.Warning)
            {
                WarningMessages.Add(message);
            }

            if (status == FieldSerializationStatus.Error)
            {
                ErrorMessages.Add(message);
            }
        }

        /// <summary>
        /// Serialization status.
        /// </summary>
        public FieldSerializationStatus FieldSerializationStatus
        {
            get => _status;
        }

        private void SetStatus(FieldSerializationStatus status)
        {
            _status = status;
        }

        /// <summary>
        /// Full name of the serialized field.
        /// </summary>
        public string FieldFullName
        {
            get => _fieldFullName;
        }

        /// <summary>
        /// List of warning messages.
        /// </summary>
        public HashSet<string> WarningMessages
        {
            // Returns the live set, so callers can change this result's messages. The set drops
            // duplicate messages.
            get => _warningMessages;
        }

        /// <summary>
        /// List of error messages.
        /// </summary>
        public HashSet<string> ErrorMessages
        {
            get => _errorMessages;
        }


        /// <summary>
        /// The status only moves upward. This relies on the enum's numeric order, where a higher
        /// value counts as more severe.
        /// </summary>
        internal void AddMessage(FieldSerializationStatus status, string message)
        {
            // Do not override field status to a lower status, e.g. from warning to success
            if (status > FieldSerializationStatus)
            {
                SetStatus(status);
            }

            if (status == FieldSerializationStatus.Warning)
            {
                WarningMessages.Add(message);
            }

            if (status == FieldSerializationStatus.Error)
            {
                ErrorMessages.Add(message);
            }
        }

        /// <summary>
        /// A null argument is ignored. The merged status is the higher of the two, messages are
        /// combined without duplicates, and this result keeps its own field name.
        /// </summary>
        internal void MergeResult(FieldSerializationResult records)
        {
            if (records == null)
            {
                return;
            }

            // Do not override field status to a lower status, e.g. from warning to success
            if (records.FieldSerializationStatus > FieldSerializationStatus)
            {
                SetStatus(records.FieldSerializationStatus);
            }

            foreach (string warningMessage in records.WarningMessages)
            {
                WarningMessages.Add(warningMessage);
            }

            foreach (string errorMessage in records.ErrorMessages)
            {
                ErrorMessages.Add(errorMessage);
            }
        }
    }
}
