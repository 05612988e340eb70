namespace DraneZo.Security
{
    /// <summary>
    /// Represents result of signature validation.
    /// </summary>
    public sealed class ValidationResult
    {
        private ValidationStatus _status;
        private string _message;

        /// <summary>
        /// Status starts as Undefined and Message as empty rather than null, until the validator
        /// sets them.
        /// </summary>
        internal ValidationResult()
        {
            this.SetStatus(ValidationStatus.Undefined);
            this.SetMessage(string.Empty);
        }

        /// <summary>
        /// Gets the validation <see cref="ValidationStatus"/> value.
        /// </summary>
        public ValidationStatus Status
        {
            get
            {
                return this._status;
            }
        }

        internal void SetStatus(ValidationStatus value)
        {
            this._status = value;
        }

        /// <summary>
        /// Gets the error message if <see cref="Status"/> is not <see cref="ValidationStatus.Valid"/>.
        /// </summary>
        public string Message
        {
            get
            {
                return this._message;
            }
        }

        internal void SetMessage(string value)
        {
            this._message = value;
        }
    }
}
