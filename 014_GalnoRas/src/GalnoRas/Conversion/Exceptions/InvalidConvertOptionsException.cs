using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion encounters invalid convert options
    /// </summary>
    [Serializable]
    public sealed class InvalidConvertOptionsException : GalnoRasConversionException
    {
        [DebuggerNonUserCode]
        public InvalidConvertOptionsException()
        {
        }

        /// <summary>
        /// The message should name the option that is invalid.
        /// </summary>
        public InvalidConvertOptionsException(string message) : base(message)
        {
        }

        /// <summary>
        /// Deserialization constructor for the Serializable attribute.
        /// </summary>
        [DebuggerNonUserCode]
        private InvalidConvertOptionsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
