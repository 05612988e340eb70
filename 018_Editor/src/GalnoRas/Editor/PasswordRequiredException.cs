using System;

namespace GalnoRas.Editor
{
    /// <summary>
    /// The exception that is thrown when a password is required to open the document.
    /// </summary>
    public sealed class PasswordRequiredException : Exception
    {
        /// <summary>
        /// Internal constructors mean only this library raises the exception; callers can catch it
        /// but not construct it.
        /// </summary>
        internal PasswordRequiredException()
        {
        }

        internal PasswordRequiredException(string message)
            : base(message)
        {
        }

        internal PasswordRequiredException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
