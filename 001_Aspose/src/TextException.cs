/*
 * Serializable ParseException subtype whose four constructors pass a message, an inner exception
 * or serialization data straight to the base.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TextException : ParseException {
    public TextException() {
    }

    public TextException(string message) : base(message) {
    }

    public TextException(string message, Exception innerException) : base(message, innerException) {
    }

    protected TextException(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
}
