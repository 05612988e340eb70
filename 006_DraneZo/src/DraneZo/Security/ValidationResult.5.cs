/*
 * Holds a validation status and message, which only code in the same assembly can set. A new
 * result starts as Undefined with an empty message, so a result returned before any setter call
 * still has a non-null Message.
 */
namespace DraneZo.Security
{
    /// <summary>
    /// Validation result
    /// </summary>
    public sealed class ValidationResult
    {
        private ValidationStatus _Status;
        private string _Message;

        internal ValidationResult()
        {
            SetStatus(ValidationStatus.Undefined);
            SetMessage(string.Empty);
        }
       
        /// <summary>
        /// Gets validation status.
        /// </summary>
        public ValidationStatus Status
        {
            get { return _Status; }
        }

        internal void SetStatus(ValidationStatus status)
        {
            _Status = status;
        }

        /// <summary>
        /// Gets result message.
        /// </summary>
        public string Message
        {
            get { return _Message; }
        }

        internal void SetMessage(string message)
        {
            _Message = message;
        }
    }
}
