using System;

namespace GalnoRas.Annotation.Exception
{
    /// <summary>
    /// Represents errors, that GUID isn't specified.
    /// </summary>
    public class GuidNotSpecifiedException : AnnotatorException
    {
        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public GuidNotSpecifiedException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the Exception class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public GuidNotSpecifiedException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
