using System;

namespace GalnoRas.Annotation.Exception
{
    /// <summary>
    /// Represents error that occur during operation.
    /// </summary>
    public class AnnotatorException : System.Exception
    {
        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public AnnotatorException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public AnnotatorException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
