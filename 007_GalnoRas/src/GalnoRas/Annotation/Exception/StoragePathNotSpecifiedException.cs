using System;

namespace GalnoRas.Annotation.Exception
{
    /// <summary>
    /// Represents errors, that path to storage isn't specified.
    /// </summary>
    public class StoragePathNotSpecifiedException : AnnotatorException
    {
        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public StoragePathNotSpecifiedException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public StoragePathNotSpecifiedException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
