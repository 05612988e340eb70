namespace GalnoRas.Editor
{
    using System;

    /// <summary>
    /// An exception thrown when an incorrect password is given while attempting
    /// to open a password protected doc.
    /// </summary>
    public sealed class IncorrectPasswordException : System.Exception
    {
        // Constructors

        /// <summary>
        /// Initializes a new instance of the IncorrectPasswordException class.
        /// </summary>
        internal IncorrectPasswordException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the IncorrectPasswordException class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        internal IncorrectPasswordException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the IncorrectPasswordException class
        /// with a specified error message and a reference to the inner exception
        /// that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The inner exception.</param>
        internal IncorrectPasswordException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
