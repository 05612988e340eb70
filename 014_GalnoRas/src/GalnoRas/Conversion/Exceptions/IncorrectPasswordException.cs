/*
 * Signals a wrong password; the public constructor always uses the fixed
 * ExceptionsMessages.IncorrectPassword text.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion got incorrect password for the file
    /// </summary>
    [Serializable]
    public sealed class IncorrectPasswordException : GalnoRasConversionException
    {
        /// <summary>
        /// Takes no arguments, so callers cannot supply their own message.
        /// </summary>
        [DebuggerNonUserCode]
        public IncorrectPasswordException() : base(ExceptionsMessages.IncorrectPassword)
        {
        }

        [DebuggerNonUserCode]
        private IncorrectPasswordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
