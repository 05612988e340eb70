/*
 * Records the outcome of serializing one field: a status, plus sets of warning and error messages.
 * The status only moves up. UpdateStatus and MergeFrom replace it only when the incoming value
 * compares greater, so folding in other results never lowers it. A message goes to the warning set
 * or the error set depending on the status it arrives with.
 */
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// This class contains information about serialization field process for Model Field.
    /// </summary>
    public class FieldSerializationResult
    {
        private FieldSerializationStatus status;
        private readonly string fullName;
        private readonly HashSet<string> warningMessages;
        private readonly HashSet<string> errorMessages;

        /// <summary>
        /// Every constructor chains to this one, so both message sets are never null and the status
        /// starts at Success.
        /// </summary>
        internal FieldSerializationResult()
        {
            this.warningMessages = new HashSet<string>();
            this.errorMessages = new HashSet<string>();
            SetStatus(FieldSerializationStatus.Success);
        }

        internal FieldSerializationResult(string fullName) : this()
        {
            this.fullName = fullName;
        }

        internal FieldSerializationResult(string fullName, FieldSerializationStatus status, string message) : this(fullName)
        {
            // A message is kept only for Warning or Error. With any other status the message is
            // dropped.
            SetStatus(status);
            if (status == FieldSerializationStatus.Warning)
                WarningMessages.Add(message);
            if (status == FieldSerializationStatus.Error)
                ErrorMessages.Add(message);
        }

        /// <summary>
        /// Gets the field serialization status. 
        /// </summary>
        public FieldSerializationStatus FieldSerializationStatus => status;

        private void SetStatus(FieldSerializationStatus status)
        {
            this.status = status;
        }

        /// <summary>
        /// Gets the full name value which include all parrent field names. 
        /// </summary>
        public string FieldFullName => fullName;

        /// <summary>
        /// Gets list of warning messages. 
        /// </summary>
        public HashSet<string> WarningMessages => warningMessages;

        /// <summary>
        /// Gets list of error messages. 
        /// </summary>
        public HashSet<string> ErrorMessages => errorMessages;

        internal void UpdateStatus(FieldSerializationStatus status, string message)
        {
            // The comparison uses the enum's underlying value. An incoming status that is equal or
            // smaller leaves the current one unchanged, but its message is still recorded below.
            if (status > FieldSerializationStatus)
                SetStatus(status);

            if (status == FieldSerializationStatus.Warning)
                WarningMessages.Add(message);

            if (status == FieldSerializationStatus.Error)
                ErrorMessages.Add(message);
        }

        internal void MergeFrom(FieldSerializationResult value)
        {
            // Merging null changes nothing.
            if (value == null) return;

            if (value.FieldSerializationStatus > FieldSerializationStatus)
                SetStatus(value.FieldSerializationStatus);

            // HashSet.Add ignores duplicates, so a message repeated across merged results is
            // stored once.
            foreach (var item in value.WarningMessages)
                WarningMessages.Add(item);

            foreach (var item in value.ErrorMessages)
                ErrorMessages.Add(item);
        }
    }
}
