namespace DraneZo.Security
{
    /// <summary>
    /// Contains options used for the artifacts validation during the operation of sanitizing a signed file.
    /// </summary>
    public sealed class ValidationOptions
    {
        /// <summary>
        /// Defaults are: no validation, automatic method choice, a 10-second timeout and no chain
        /// check.
        /// </summary>
        private ValidationMode validationMode;
        private ValidationMethod validationMethod;
        private int requestTimeout;
        private bool checkCertificateChain;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationOptions"/> class with default settings that will be used in the
        /// <see cref="Sanitizer"/> when cleaning a digitally signed <see cref="Document"/>.
        /// </summary>
        public ValidationOptions()
        {
            ValidationMode = ValidationMode.None;
            ValidationMethod = ValidationMethod.Auto;
            // 10000 milliseconds, which is 10 seconds.
            RequestTimeout = 10000;
            CheckCertificateChain = false;
        }

        /// <summary>
        /// Gets or sets the mode in which the specified artifacts are validated during the sanitization process.
        /// The default value is <see cref="ValidationMode.None"/>, which means that no validations are carried out.
        /// </summary>
        public ValidationMode ValidationMode
        {
            get => validationMode;
            set => validationMode = value;
        }

        /// <summary>
        /// Gets or sets the method used to validate the signature during the sanitization process.
        /// <br><see cref="ValidationMethod.Auto"/> - select a validation method automatically.</br>
        /// <br><see cref="ValidationMethod.OcspOnly"/> - validate the signature using OCSP only.</br>
        /// <br><see cref="ValidationMethod.CrlOnly"/> - validate the signature using CRL only.</br>
        /// <br><see cref="ValidationMethod.OcspWithCrlFallback"/> - validate the signature using OCSP first, if failed - CRL.</br>
        /// <br><see cref="ValidationMethod.CrlWithOcspFallback"/> - validate the signature using CRL first, if failed - OCSP.</br>
        /// The default value is <see cref="ValidationMethod.Auto"/>.
        /// </summary>
        public ValidationMethod ValidationMethod
        {
            get => validationMethod;
            set => validationMethod = value;
        }

        /// <summary>
        /// Gets or sets the timeout (in milliseconds) to wait <br>before</br> the validation request times out.
        /// The default value is 10000 milliseconds (10 seconds). The value must be greater than 0.
        /// </summary>
        public int RequestTimeout
        {
            get => requestTimeout;
            set => requestTimeout = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to check the certificate chain when validating the signature.
        /// Requires an online connection to build the chain and download intermediate/root certificates.
        /// The default value is <see langword="false"/>.
        /// </summary>
        public bool CheckCertificateChain
        {
            get => checkCertificateChain;
            set => checkCertificateChain = value;
        }
    }
}
