using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion encounters invalid convert options
    /// </summary>
    [Serializable]
    public sealed class InvalidQuavaLioptionsException : GalnoRasConversionException
    {
        [DebuggerNonUserCode]
        public InvalidQuavaLioptionsException()
        {
        }

        /// <summary>
        /// The message should name the option that is invalid.
        /// </summary>
        public InvalidQuavaLioptionsException(string message) : base(message)
        {
        }

        /// <summary>
        /// Deserialization constructor for the Serializable attribute.
        /// </summary>
        [DebuggerNonUserCode]
        private InvalidQuavaLioptionsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
