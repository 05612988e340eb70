/*
 * Reports a conversion the library cannot perform, building its message from ExceptionsMessages
 * format strings filled with the file types and their families.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion does not support conversion
    /// </summary>
    [Serializable]
    public sealed class ConversionNotSupportedException : GalnoRasConversionException
    {
        [DebuggerNonUserCode]
        internal ConversionNotSupportedException()
        {
        }

        /// <summary>
        /// The ConversionNotSupportedFamily format gets the file type as argument 0 and its Family
        /// as argument 1.
        /// </summary>
        internal ConversionNotSupportedException(FileType fileType) :
            this(string.Format(ExceptionsMessages.ConversionNotSupportedFamily, fileType, fileType.Family))
        {
        }

        /// <summary>
        /// Format arguments go in this order: source type, target type, source family, target
        /// family.
        /// </summary>
        internal ConversionNotSupportedException(FileType fromFileType, FileType toFileType)
            : this(string.Format(ExceptionsMessages.ConversionNotSupported, fromFileType, toFileType,
                fromFileType.Family, toFileType.Family))
        {
        }

        public ConversionNotSupportedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor that restores the exception through the base class when it is
        /// deserialized.
        /// </summary>
        [DebuggerNonUserCode]
        private ConversionNotSupportedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
