/*
 * Carries the outcome of one signature validation as a status and a message that public callers
 * can only read, while code in the same assembly sets them through the internal setters.
 */
namespace DraneZo.Security
{
    /// <summary>
    ///  Provides results of validation.
    /// </summary>
    public sealed class ValidationResult
    {
        private ValidationStatus status;

        private string message;

        internal ValidationResult()
        {
            // Starts as Undefined with an empty message, so a result that is never filled in still
            // reads as unknown rather than yielding a null message.
            SetStatus(ValidationStatus.Undefined);
            SetMessage(string.Empty);
        }

        /// <summary>
        /// Signature validation status.
        /// </summary>
        public ValidationStatus Status
        {
            get
            {
                return status;
            }
        }

        internal void SetStatus(ValidationStatus value)
        {
            status = value;
        }

        /// <summary>
        /// Extra information about validation.
        /// </summary>
        public string Message
        {
            get
            {
                return message;
            }
        }

        internal void SetMessage(string value)
        {
            message = value;
        }
    }
}
