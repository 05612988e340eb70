using System;

namespace GalnoRas.Annotation.Exception
{
    /// <summary>
    /// Represents errors, that specified file type  is not supported.
    /// </summary>
    public class FileTypeNotSupportedException : AnnotatorException
    {
        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public FileTypeNotSupportedException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public FileTypeNotSupportedException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
