/*
 * Signals a source file that could not be read as valid; constructors take nothing, a file type, a
 * message, or a message with an inner exception.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion encounters corrupt or damaged file.
    /// </summary>
    [Serializable]
    public sealed class CorruptOrDamagedFileException : GalnoRasConversionException
    {
        [DebuggerNonUserCode]
        public CorruptOrDamagedFileException()
        {
        }

        /// <summary>
        /// The message is only the file type's ToString text, with no extra wording.
        /// </summary>
        public CorruptOrDamagedFileException(FileType fileType)
            : base(fileType.ToString())
        {
        }

        public CorruptOrDamagedFileException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying failure as InnerException so the original cause stays available.
        /// </summary>
        public CorruptOrDamagedFileException(string message, Exception exception)
            : base(message, exception)
        {
        }

        [DebuggerNonUserCode]
        private CorruptOrDamagedFileException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
