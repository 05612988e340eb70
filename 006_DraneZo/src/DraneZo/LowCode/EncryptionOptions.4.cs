namespace DraneZo.LowCode
{
    using DraneZo.Facades;

    /// <summary>
    /// Class representing options for PDF documents encryption 
    /// </summary>
    public class EncryptionOptions : OrganizerBaseOptions
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptionOptions"/> class 
        /// </summary>
        /// <param name="ownerPassword">Owner password to set for encryption operation.</param>
        /// <param name="userPassword">User password to open document.</param>
        /// <param name="documentPrivilege">Document privilege.</param>
        /// <param name="cryptoAlgorithm">Algorithm to encrypt document. For example, if it is RC4x128, so outgoing files will have a version 2.1.
        /// But if it AESx128, outgoing file will have a version 4.0.
        /// </param>
        public EncryptionOptions(string ownerPassword, string userPassword, Facades.DocumentPrivilege documentPrivilege, CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256) :
            base()
        {
        // Each argument is stored unchanged. Null or empty passwords and a null privilege are not
        // rejected here.
        this.OwnerPassword = ownerPassword;
            this.UserPassword = userPassword;
            this.DocumentPrivilege = documentPrivilege;
            // When the caller omits the algorithm, AESx256 is stored.
            this.CryptoAlgorithm = cryptoAlgorithm;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Owner password.
        /// </summary>
        /// <value>Owner password to encrypt the document.</value>
        public string OwnerPassword
        {
            get;
            set;
        }

        /// <summary>
        /// User's password.
        /// </summary>
        /// <value>User's password to open document.</value>
        public string UserPassword
        {
            get;
            set;
        }

        /// <summary>
        /// Get or sets document privilege object (defines if all user operations are allowed or not).
        /// </summary>
        /// <value>A DocumentPrivilege object.</value>
        public Facades.DocumentPrivilege DocumentPrivilege
        {
            get;
            set;
        }

        /// <summary>
        /// Chipher algorithm to use
        /// Algorithm to encrypt document. For example, if it is RC4x128, so outgoing files will have a version 2.1.
        /// But if it AESx128, outgoing file will have a version 4.0.
        /// </summary>
        /// <value>The number of mode encryption algorithm.</value>
        public CryptoAlgorithm CryptoAlgorithm
        {
            // The property is settable after construction, so the algorithm can differ from the
            // one passed to the constructor.
            get;
            set;
        }
        #endregion
    }
}
