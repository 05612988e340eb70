using DraneZo;
using DraneZo.Security;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides options for validation.
    /// </summary>
    public sealed class ValidationOptions
    {
        /// <summary>
        /// Initializes new instance of <see cref="ValidationOptions"/>.
        /// </summary>
        public ValidationOptions()
        {
            // By default the mode is None, the method is Auto and the certificate chain is not
            // checked.
            this.ValidationMode = ValidationMode.None;
            this.ValidationMethod = ValidationMethod.Auto;
            // WebRequest.Timeout counts milliseconds, so passed there, 10_000 means 10 seconds.
            this.RequestTimeout = 10_000;
            this.CheckCertificateChain = false;
        }

        /// <summary>
        /// Validation mode.
        /// </summary>
        public ValidationMode ValidationMode
        {
            get;
            set;
        }

        /// <summary>
        /// Validation method.
        /// </summary>
        public ValidationMethod ValidationMethod
        {
            get;
            set;
        }

        /// <summary>
        /// Request timeout.
        /// </summary>
        public int RequestTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// Check the certificate chain.
        /// </summary>
        public bool CheckCertificateChain
        {
            get;
            set;
        }
    }
}
