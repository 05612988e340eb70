namespace DraneZo.Security
{
    /// <summary>
    /// Represents signature validation options.
    /// </summary>
    public sealed class ValidationOptions
    {
        /// <summary>
        /// Defaults are no validation mode, the automatic method, a request timeout of 10 * 1000 =
        /// 10000, and no certificate chain check.
        /// </summary>
        private ValidationMode _validationMode;
        private ValidationMethod _validationMethod;
        private int _requestTimeout;
        private bool _checkCertificateChain;

        /// <summary>
        /// Creates instance of the <see cref="ValidationOptions"/> class.
        /// </summary>
        public ValidationOptions()
        {
            this.ValidationMode = ValidationMode.None;
            this.ValidationMethod = ValidationMethod.Auto;
            this.RequestTimeout = 10 * 1000;
            this.CheckCertificateChain = false;
        }

        /// <summary>
        /// Gets or sets the <see cref="ValidationMode"/> value.
        /// </summary>
        public ValidationMode ValidationMode
        {
            get
            {
                return this._validationMode;
            }

            set
            {
                this._validationMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ValidationMethod"/> value.
        /// </summary>
        public ValidationMethod ValidationMethod
        {
            get
            {
                return this._validationMethod;
            }

            set
            {
                this._validationMethod = value;
            }
        }

        /// <summary>
        /// Gets or set request timeout for the validation process.
        /// </summary>
        public int RequestTimeout
        {
            get
            {
                return this._requestTimeout;
            }

            // Any value is stored without checking, including zero or a negative number.
            set
            {
                this._requestTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether need to check certificate chain.
        /// Default is <c>False</c>.
        /// </summary>
        public bool CheckCertificateChain
        {
            get
            {
                return this._checkCertificateChain;
            }

            set
            {
                this._checkCertificateChain = value;
            }
        }
    }
}
