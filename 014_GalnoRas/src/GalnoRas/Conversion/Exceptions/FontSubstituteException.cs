/*
 * Carries only a message and derives from GalnoRasConversionException, so handlers that catch the
 * base type also catch it.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion does not find the substitute
    /// </summary>
    [Serializable]
    public sealed class FontSubstituteException : GalnoRasConversionException
    {
        [DebuggerNonUserCode]
        public FontSubstituteException()
        {
        }

        public FontSubstituteException(string message) : base(message)
        {
        }

        /// <summary>
        /// Needed for deserialization because the type is marked Serializable.
        /// </summary>
        [DebuggerNonUserCode]
        private FontSubstituteException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
