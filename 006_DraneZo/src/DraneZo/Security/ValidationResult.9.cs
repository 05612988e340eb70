using DraneZo;
using DraneZo.Security;

namespace DraneZo.Security
{
    /// <summary>
    /// Represents signature validation result.
    /// </summary>
    public sealed class ValidationResult
    {
        /// <summary>
        /// Initializes new instance of <see cref="DraneZo.Security.ValidationResult"/>.
        /// </summary>
        internal ValidationResult()
        {
            // A new result starts as Undefined with an empty message, so Message is never null
            // unless SetMessage is given null.
            this.SetStatus(ValidationStatus.Undefined);
            this.SetMessage(string.Empty);
        }

        /// <summary>
        /// Validation status.
        /// </summary>
        public ValidationStatus Status { get; private set; }

        /// <summary>
        /// Sets validation status.
        /// </summary>
        /// <param name="status">Validation status.</param>
        internal void SetStatus(ValidationStatus status)
        {
            this.Status = status;
        }

        /// <summary>
        /// Message.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Sets message.
        /// </summary>
        /// <param name="message">Message.</param>
        internal void SetMessage(string message)
        {
            this.Message = message;
        }
    }
}
