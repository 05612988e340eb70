/*
 * Carries decoding failures as an ApplicationException, passing its message and inner exception to
 * the base.
 */
namespace Faults {
    using System;

    internal class DecoderException : ApplicationException {
        public DecoderException(string message) : base(message) {
        }

        public DecoderException(string message, Exception innerException) : base(message, innerException) {
        }
    }
}
