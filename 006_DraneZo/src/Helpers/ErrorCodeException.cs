/*
 * Carries an ApplicationException with a private error code, which the message-only constructor
 * sets to -1 and the other leaves at 0.
 */
namespace Helpers {
    using System;
    using System.Runtime.CompilerServices;

    internal class ErrorCodeException : ApplicationException {
        private readonly int errorCode;

        public ErrorCodeException(string message) : base(message) {
            this.errorCode = -1;
        }

        public ErrorCodeException(string message, Exception innerException) : base(message, innerException) {
        }
    }
}
