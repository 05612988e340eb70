/*
 * Signals that no source document factory was supplied; its one public constructor always uses the
 * fixed ExceptionsMessages.SourceDocumentFactoryNotProvided message.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// Is thrown when GalnoRas.Conversion does not have document factory
    /// </summary>
    [Serializable]
    public sealed class SourceDocumentFactoryNotProvidedException : GalnoRasConversionException
    {
        public SourceDocumentFactoryNotProvidedException()
            : base(ExceptionsMessages.SourceDocumentFactoryNotProvided)
        {
        }

        /// <summary>
        /// Deserialization constructor, kept private and reached only through serialization.
        /// </summary>
        [DebuggerNonUserCode]
        private SourceDocumentFactoryNotProvidedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
