/*
 * Holds the outcome of a signature verification, created only through three factory methods. Each
 * method fixes the state, message, compromise flag and optional exception once, and the read-only
 * fields keep them unchanged afterwards.
 */
using System;
using System.Text;
using DraneZo.Sanitization;

namespace DraneZo.Security
{
    /// <summary>
    /// Represents the verification result.
    /// </summary>
    public sealed class VerificationResult
    {
        private readonly VerificationState _state;
        private  readonly bool _isCompromised;
        private readonly string _message;
        private readonly Exception _exception;

        private VerificationResult(VerificationState verificationState, string message, bool isCompromised, Exception exception = null)
        {
            this._state = verificationState;
            this._message = message;
            this._isCompromised = isCompromised;
            this._exception = exception;
        }

        /// <summary>
        /// Gets the <see cref="VerificationState"/> value.
        /// </summary>
        public VerificationState State
        {
            get
            {
                return this._state;
            }
        }

        /// <summary>
        /// Gets a value indicating whether document is compromised.
        /// </summary>
        public bool IsCompromised
        {
            get
            {
                return this._isCompromised;
            }
        }

        /// <summary>
        /// Gets the verification result message.
        /// </summary>
        public string Message
        {
            get
            {
                return this._message;
            }
        }

        /// <summary>
        /// Gets the <see cref="Exception"/> value. It can be null.
        /// </summary>
        public Exception VerificationException
        {
            get
            {
                return this._exception;
            }
        }

        /// <summary>
        /// Valid and invalid results carry no exception and are never marked compromised; a valid
        /// one also has an empty message.
        /// </summary>
        internal static VerificationResult CreateValid()
        {
            return new VerificationResult(VerificationState.Valid, string.Empty, false);
        }

        internal static VerificationResult CreateInvalid(string message)
        {
            return new VerificationResult(VerificationState.Invalid, message, false);
        }

        /// <summary>
        /// Builds the message by placing the exception's message after the given one, with a
        /// newline between them only when both are present. Example: "Check failed" with an
        /// exception whose message is "Bad data" gives "Check failed\nBad data"; an empty message
        /// gives just "Bad data"; a null exception leaves the message as given.
        /// </summary>
        internal static VerificationResult CreateUndefined(string message, Exception exception)
        {
            // The result is flagged compromised only when the exception is a SanitizationException
            // or derives from it; any other exception, or null, leaves the flag false.
            bool isCompromised = exception is SanitizationException;
            StringBuilder builder = new StringBuilder(message);
            if (message != string.Empty)
            {
                if (exception != null)
                {
                    builder.Append('\n');
                }
            }

            if (exception != null)
            {
                builder.Append(exception.Message);
            }
            
            return new VerificationResult(VerificationState.Undefined, builder.ToString(), isCompromised, exception);
        }
    }
}
