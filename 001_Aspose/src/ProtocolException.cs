/*
 * Exception type over BaseException with the standard empty, message, and
 * message-plus-inner-exception constructors.
 */
using System;

internal sealed class ProtocolException : BaseException {
    public ProtocolException() {
    }

    public ProtocolException(string message) : base(message) {
    }

    public ProtocolException(string message, Exception innerException) : base(message, innerException) {
    }
}
