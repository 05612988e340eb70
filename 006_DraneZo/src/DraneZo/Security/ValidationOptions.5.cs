namespace DraneZo.Security
{
    /// <summary>
    /// Validation options. 
    /// </summary>
    public sealed class ValidationOptions
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public ValidationOptions()
        {
            // By default there is no validation mode, the method is chosen automatically, requests
            // time out after 10000 ms (10 s), and the certificate chain is not checked.
            ValidationMode = ValidationMode.None;
            ValidationMethod = ValidationMethod.Auto;
            RequestTimeout = 10000;
            CheckCertificateChain = false;
        }

        /// <summary>
        /// Gets or sets <see cref="ValidationMode"/>.
        /// </summary>
        public ValidationMode ValidationMode { get; set; }

        /// <summary>
        /// Gets or sets <see cref="ValidationMethod"/>.
        /// </summary>
        public ValidationMethod ValidationMethod {  get; set; }

        /// <summary>
        /// Gets or sets connection timeout value expressed in milliseconds.
        /// </summary>
        /// <remarks>
        /// Default value is <c>10000 milliseconds</c>.
        /// </remarks>
        public int RequestTimeout { get; set; }

        /// <summary>
        /// Gets or set criterion for checking certificate chain.
        /// </summary>
        /// <remarks>
        /// Default value is <c>false</c>.
        /// <para/>
        /// Warning: if criterion is set to <c>true</c>, it can significantly increase the document processing time
        /// due to the need for a long interaction between client and server.
        /// </remarks>
        public bool CheckCertificateChain { get; set; }
    }
}
