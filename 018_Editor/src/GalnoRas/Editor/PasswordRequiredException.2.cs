/*
 * Sealed exception whose three constructors are internal, so only this assembly can create it,
 * optionally with a message and an inner exception.
 */
namespace GalnoRas.Editor
{
    using System;

    public sealed class PasswordRequiredException : Exception
    {
        internal PasswordRequiredException()
        { }

        internal PasswordRequiredException(string message)
            : base(message)
        { }

        internal PasswordRequiredException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
