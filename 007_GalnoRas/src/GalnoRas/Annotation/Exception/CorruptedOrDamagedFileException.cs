using System;

namespace GalnoRas.Annotation.Exception
{
    /// <summary>
    /// Represents errors of damaged file processing.
    /// </summary>
    public class CorruptedOrDamagedFileException : AnnotatorException
    {
        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public CorruptedOrDamagedFileException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public CorruptedOrDamagedFileException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
