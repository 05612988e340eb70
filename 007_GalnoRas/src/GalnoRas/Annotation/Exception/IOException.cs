using System;

namespace GalnoRas.Annotation.Exception
{
    /// <summary>
    /// Represents errors of input-output operations.
    /// </summary>
    public class IOException : AnnotatorException
    {
        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public IOException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public IOException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
