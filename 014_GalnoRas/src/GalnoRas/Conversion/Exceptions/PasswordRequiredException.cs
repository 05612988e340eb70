/*
 * Signals that a document needs a password before it can be opened; the message is given directly
 * or built from the file type.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion opens password protected document
    /// </summary>
    [Serializable]
    public sealed class PasswordRequiredException : GalnoRasConversionException
    {
        [DebuggerNonUserCode]
        public PasswordRequiredException()
        {
        }

        /// <summary>
        /// Formats ExceptionsMessages.PasswordRequiredDocument with the file type as argument 0.
        /// </summary>
        public PasswordRequiredException(FileType fileType)
            : base(string.Format(ExceptionsMessages.PasswordRequiredDocument, fileType))
        {
        }

        public PasswordRequiredException(string message) : base(message)
        {
        }

        /// <summary>
        /// Private constructor used only when the exception is deserialized.
        /// </summary>
        [DebuggerNonUserCode]
        private PasswordRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
