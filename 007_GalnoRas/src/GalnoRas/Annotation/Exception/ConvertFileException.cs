using System;

namespace GalnoRas.Annotation.Exception
{
    /// <summary>
    /// Represents errors of conviring different file types.
    /// </summary>
    public class ConvertFileException : AnnotatorException
    {
        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public ConvertFileException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public ConvertFileException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
