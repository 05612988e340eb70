using System.Collections.Generic;


namespace DraneZo
{
    /// <summary>
    /// The class that contains the result of field hierarchy serialization.
    /// </summary>
	public class FieldSerializationResult
	{
        /// <summary>
        /// Status only rises through Merge and MergeResult. The comparisons rely on the enum order,
        /// where a greater value ranks as more severe.
        /// </summary>
        private FieldSerializationStatus status;

        private readonly string fieldFullName;
        /// <summary>
        /// Sets drop duplicates, so a message reported by several child fields is kept once.
        /// </summary>
        private readonly HashSet<string> warningMessages;
        private readonly HashSet<string> errorMessages;


        internal FieldSerializationResult()
        {
            // The sets must exist before the chaining constructors add any message.
            warningMessages = new HashSet<string>();
            errorMessages = new HashSet<string>();
            SetFieldSerializationStatus(FieldSerializationStatus.Success);
        }


        internal FieldSerializationResult(string fieldFullName)
            : this()
        {
            this.fieldFullName = fieldFullName;
        }


        internal FieldSerializationResult(string fieldFullName, FieldSerializationStatus status, string message)
            : this(fieldFullName)
        {
            SetFieldSerializationStatus(status);


            // A message is kept only for Warning or Error; with Success it is discarded.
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
        /// Gets the serialization status of the field (including all child fields).
        /// </summary>
        public FieldSerializationStatus FieldSerializationStatus
        {
            get { return status; }
        }


        private void SetFieldSerializationStatus(FieldSerializationStatus value)
        {
            status = value;
        }


        /// <summary>
        /// Gets the full name of the field.
        /// </summary>
        public string FieldFullName
        {
            get { return fieldFullName; }
        }


        /// <summary>
        /// Gets the collection of warning messages related to the field and all child fields, containing its serialization.
        /// </summary>
        public HashSet<string> WarningMessages
        {
            get { return warningMessages; }
        }


        /// <summary>
        /// Gets the collection of error messages related to the field and all child fields, containing its serialization.
        /// </summary>
        public HashSet<string> ErrorMessages
        {
            get { return errorMessages; }
        }


        internal void Merge(FieldSerializationStatus status, string message)
        {
            // A lower status never downgrades the current one: Error stays Error after merging a
            // Warning.
            if (status > FieldSerializationStatus)
            {
                SetFieldSerializationStatus(status);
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


        internal void MergeResult(FieldSerializationResult result)
        {
            // A null child result changes nothing.
            if (result == null)
            {
                return;
            }


            if (result.FieldSerializationStatus > FieldSerializationStatus)
            {
                SetFieldSerializationStatus(result.FieldSerializationStatus);
            }


            foreach (string message in result.WarningMessages)
            {
                WarningMessages.Add(message);
            }


            foreach (string message in result.ErrorMessages)
            {
                ErrorMessages.Add(message);
            }
        }


	}
}
