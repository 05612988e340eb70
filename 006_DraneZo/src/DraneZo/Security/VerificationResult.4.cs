using System;
using System.Text;
using DraneZo.Sanitization;

namespace DraneZo.Security
{
    /// <summary>
    /// Represents the result of the signatures compromise check.
    /// </summary>
    public sealed class VerificationResult
    {
        private readonly VerificationState state;
        private readonly bool isCompromised;
        private readonly string message;
        private readonly Exception exception;
        
        /// <summary>
        /// The exception is null unless the result came from CreateFromException.
        /// </summary>
        private VerificationResult(VerificationState state, string message, bool isCompromised, Exception exception = null)
        {
            this.state = state;
            this.message = message;
            this.isCompromised = isCompromised;
            this.exception = exception;
        }
        
        /// <summary>
        /// Gets the verification state for a specific signature.
        /// </summary>
        public VerificationState State => state;
        
        /// <summary>
        /// Gets a value indicating if current signature is compromised (any artifact is compromised).
        /// </summary>
        public bool IsCompromised => isCompromised;
        
        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message => message;
        
        /// <summary>
        /// Gets the verification exception, if it was thrown, otherwise <see langword="null"/>.
        /// </summary>
        public Exception VerificationException => exception;

        internal static VerificationResult CreateValid()
        {
            return new VerificationResult(VerificationState.Valid, string.Empty, false);
        }

        /// <summary>
        /// The state is Invalid, while IsCompromised stays false.
        /// </summary>
        internal static VerificationResult CreateInvalid(string message)
        {
            return new VerificationResult(VerificationState.Invalid, message, false);
        }
        
        /// <summary>
        /// Only a SanitizationException marks the result as compromised. Example: message "Check
        /// failed" with exception message "Timeout" gives "Check failed\nTimeout". An empty message
        /// gives just "Timeout", and a null exception leaves the message unchanged.
        /// </summary>
        internal static VerificationResult CreateFromException(string message, Exception e)
        {
            bool isSanitizationException = e is SanitizationException;
            StringBuilder messageBuilder = new StringBuilder(message);
            if (message != string.Empty)
            {
                if (e != null)
                {
                    messageBuilder.Append('\n');            
                }
            }

            if (e != null)
            {
                messageBuilder.Append(e.Message);
            }

            return new VerificationResult(VerificationState.Undefined, messageBuilder.ToString(), isSanitizationException, e);
        }
    }
}
