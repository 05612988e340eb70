namespace GalnoRas.Annotation.Common.Exception
{
    using GalnoRas.Annotation.Exception;
    using System;

    /// <summary>
    /// Represents an exception that is thrown when a file system operation fails.
    /// </summary>
    public class LocalStorageException : AnnotatorException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalStorageException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) if no inner exception is specified. 
        /// Used when wrapping another exception into AnnotatorException.
        /// </param>
        public LocalStorageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
