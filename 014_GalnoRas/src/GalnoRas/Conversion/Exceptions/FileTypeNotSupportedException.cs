/*
 * Signals an input whose file type the library cannot handle; the message comes either from a file
 * type or from the caller.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion does not support the file type
    /// </summary>
    [Serializable]
    public sealed class FileTypeNotSupportedException : GalnoRasConversionException
    {
        [DebuggerNonUserCode]
        public FileTypeNotSupportedException()
        {
        }

        /// <summary>
        /// The message is only the file type's ToString text.
        /// </summary>
        public FileTypeNotSupportedException(FileType fileType) : base(fileType.ToString())
        {
        }

        public FileTypeNotSupportedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Restores the exception during deserialization through the base constructor.
        /// </summary>
        [DebuggerNonUserCode]
        private FileTypeNotSupportedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
