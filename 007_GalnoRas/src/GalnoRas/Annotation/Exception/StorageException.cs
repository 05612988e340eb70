using System;

namespace GalnoRas.Annotation.Exception
{
    /// <summary>
    /// Represents errors of ORM/database layer.
    /// </summary>
    public class StorageException : AnnotatorException
    {
        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public StorageException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public StorageException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
