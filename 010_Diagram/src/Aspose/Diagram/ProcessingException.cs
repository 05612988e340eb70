/*
 * An exception derived from ReaderException3 that adds no members; each of its four constructors,
 * including the serialization one, passes straight to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Aspose.Diagram
{
    internal sealed class ProcessingException : ReaderException3
    {
        public ProcessingException ()
        {
        }

        public ProcessingException (string message) : base (message)
        {
        }

        public ProcessingException (string message , Exception innerException) : base (message , innerException)
        {
        }

        protected ProcessingException (SerializationInfo info , StreamingContext context) : base (info , context)
        {
        }
    }
}
