using DraneZo.Signatures;

namespace DraneZo.Security
{
    /// <summary>
    /// Represents the result of validating the revocation status of the certificates and the timestamp
    /// in the digitally singed file. The result contains the validation status and an error/information message.
    /// </summary>
    public sealed class ValidationResult
    {
        private ValidationStatus status;
        private string message;

        /// <summary>
        /// Starts as Undefined with an empty message rather than null, so Message is readable
        /// before any check runs.
        /// </summary>
        internal ValidationResult()
        {
            SetStatus(ValidationStatus.Undefined);
            SetMessageText(string.Empty);
        }

        /// <summary>
        /// Gets the status of the artifacts validation during the digital signature verification process.
        /// If any of the artifacts has the <see cref="ValidationStatus.Revoked"/> status, the compromise ratio
        /// for the corresponding signature also has to be checked.
        /// <see cref="Signature.CompromiseRatio"/>
        /// </summary>
        public ValidationStatus Status => status;

        internal void SetStatus(ValidationStatus status)
        {
            this.status = status;
        }

        /// <summary>
        /// Gets the last error or informational message regarding validation of the current signature. If <see cref="Status"/> is
        /// <see cref="ValidationStatus.CheckError"/>, it represents the reason for the check error.
        /// If <see cref="Status"/> is <see cref="ValidationStatus.Valid"/> or <see cref="ValidationStatus.Revoked"/>, the
        /// property may contain some informational messages. The user should not rely on the property value
        /// when verifying a digital signature.
        /// </summary>
        public string Message => message;

        internal void SetMessageText(string message)
        {
            this.message = message;
        }
    }
}
