namespace GalnoRas.Editor
{
    using System;

    /// <summary>
    /// An exception thrown when a doc is in an unrecognized format or is corrupted
    /// in some way.
    /// </summary>
    public sealed class InvalidFormatException : System.Exception
    {
        // Constructors

        /// <summary>
        /// Initializes a new instance of the InvalidFormatException class.
        /// </summary>
        internal InvalidFormatException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the InvalidFormatException class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        internal InvalidFormatException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the InvalidFormatException class
        /// with a specified error message and a reference to the inner exception
        /// that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The inner exception.</param>
        internal InvalidFormatException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
