using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is a general exception. Is used when no other exception fits the particular case.
    /// </summary>
    [Serializable]
    public class GalnoRasConversionException : Exception
    {
        /// <summary>
        /// Base class for every conversion exception here, so one catch of this type handles them
        /// all.
        /// </summary>
        [DebuggerNonUserCode]
        public GalnoRasConversionException()
        {
        }

        public GalnoRasConversionException(string message)
            : base(message)
        {
        }

        public GalnoRasConversionException(string message, Exception exception)
            : base(message, exception)
        {
        }
        /// <summary>
        /// Protected so that derived exceptions can chain deserialization through it.
        /// </summary>
        [DebuggerNonUserCode]
        protected GalnoRasConversionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
