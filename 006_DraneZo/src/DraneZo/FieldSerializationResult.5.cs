/*
 * Records the outcome of serializing one field: a status plus sets of warning and error messages.
 * Each result starts as Success, and UpdateStatus and MergeFrom only replace the status with one
 * of a higher enum value, never a lower one, while messages keep accumulating. MergeFrom lets one
 * result absorb another's status and messages, so a parent result can summarise several child
 * results.
 */
using System.Collections.Generic;
using DraneZo;

namespace DraneZo
{
    /// <summary>
    /// Result of search field in document
    /// </summary>
    public class FieldSerializationResult
    {
        /// <summary>
        /// Changed only through SetProcessStatus; after construction it only moves to higher enum
        /// values.
        /// </summary>
        private FieldSerializationStatus m_processStatus;
        private readonly string m_fieldName;
        /// <summary>
        /// HashSets, so adding the same message text twice keeps a single copy.
        /// </summary>
        private readonly HashSet<string> m_warningMessages;
        private readonly HashSet<string> m_errorMessages;

        internal FieldSerializationResult()
        {
            m_warningMessages = new HashSet<string>();
            m_errorMessages = new HashSet<string>();
            // Success is the baseline that later escalation compares against.
            SetProcessStatus(FieldSerializationStatus.Success);
        }

        internal FieldSerializationResult(string fName)
            : this()
        {
            m_fieldName = fName;
        }

        internal FieldSerializationResult(string fName, FieldSerializationStatus status, string message)
            : this(fName)
        {
            // Here the status is assigned directly rather than escalated; a message passed with
            // any status other than Warning or Error is discarded.
            SetProcessStatus(status);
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
        /// Gets the field serialization status.
        /// </summary>
        /// <value>The field serialization status.</value>
        public FieldSerializationStatus FieldSerializationStatus { get { return this.m_processStatus; } }

        private void SetProcessStatus(FieldSerializationStatus status)
        {
            this.m_processStatus = status;
        }

        /// <summary>
        /// Gets the full name of the field.
        /// </summary>
        /// <value>The full name of the field.</value>
        public string FieldFullName { get { return this.m_fieldName; } }

        /// <summary>
        /// Gets the warning messages.
        /// </summary>
        /// <value>The warning messages.</value>
        public HashSet<string> WarningMessages { get { return this.m_warningMessages; } }

        /// <summary>
        /// Gets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        public HashSet<string> ErrorMessages { get { return this.m_errorMessages; } }

        internal void UpdateStatus(FieldSerializationStatus status, string message)
        {
            // Compares by the enum's underlying order: a lower-valued status arriving later leaves
            // the current status unchanged, though its message is still recorded when it is
            // Warning or Error.
            if (status > this.FieldSerializationStatus)
            {
                this.SetProcessStatus(status);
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

        internal void MergeFrom(FieldSerializationResult result)
        {
            // A null result is ignored, so callers can merge optional results without checking
            // first.
            if (result == null)
            {
                return;
            }

            // Same rule as UpdateStatus: the merged status is the higher of the two values.
            if (result.FieldSerializationStatus > this.FieldSerializationStatus)
            {
                SetProcessStatus(result.FieldSerializationStatus);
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
