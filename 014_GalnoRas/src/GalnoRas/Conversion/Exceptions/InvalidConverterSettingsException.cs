/*
 * Signals converter settings that cannot be used; it derives from GalnoRasConversionException and
 * offers empty and message constructors.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion encounters invalid converter settings
    /// </summary>
    [Serializable]
    public sealed class InvalidConverterSettingsException : GalnoRasConversionException
    {
        [DebuggerNonUserCode]
        public InvalidConverterSettingsException()
        {
        }

        public InvalidConverterSettingsException(string message) : base(message)
        {
        }

        /// <summary>
        /// Private deserialization constructor, required because the type is marked Serializable.
        /// </summary>
        [DebuggerNonUserCode]
        private InvalidConverterSettingsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
