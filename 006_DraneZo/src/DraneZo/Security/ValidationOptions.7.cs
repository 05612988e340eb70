namespace DraneZo.Security
{
    /// <summary>    
    /// Provides parameters of Signature Validation operation.
    /// </summary>
    public sealed class ValidationOptions
    {
        /// <summary>
        /// The setters accept any value, including enum values that are not defined, so nothing
        /// here limits these options.
        /// </summary>
        private ValidationMode validationMode;

        private ValidationMethod validationMethod;

        private int requestTimeout;

        private bool checkCertificateChain;

        /// <summary>
        /// Defaults: mode None, method Auto, a 10000 ms timeout, and no certificate chain check.
        /// </summary>
        public ValidationOptions()
        {
            ValidationMode = ValidationMode.None;
            ValidationMethod = ValidationMethod.Auto;
            // The value is in milliseconds and has no range check. Zero or a negative value is
            // kept as given.
            RequestTimeout = 10000;
            CheckCertificateChain = false;
        }

        /// <summary>
        /// Defines the requirements to verify a digital signature.
        /// </summary>
        public ValidationMode ValidationMode
        {
            get
            {
                return validationMode;
            }
            set
            {
                validationMode = value;
            }
        }

        /// <summary>
        /// Defines a method of signature validating.
        /// </summary>
        public ValidationMethod ValidationMethod
        {
            get
            {
                return validationMethod;
            }
            set
            {
                validationMethod = value;
            }
        }

        /// <summary>
        /// Specifies the web request timeout in (ms). The default value is 10000 ms. 
        /// </summary>
        public int RequestTimeout
        {
            get
            {
                return requestTimeout;
            }
            set
            {
                requestTimeout = value;
            }
        }

        /// <summary>
        /// Defines whether the entire chain of trust must be verified.
        /// </summary>
        public bool CheckCertificateChain
        {
            get
            {
                return checkCertificateChain;
            }
            set
            {
                checkCertificateChain = value;
            }
        }
    }
}
