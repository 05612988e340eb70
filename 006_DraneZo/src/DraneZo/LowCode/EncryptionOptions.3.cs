namespace DraneZo.LowCode
{
    /// <summary>
    /// The encryption options.
    /// </summary>
    public class EncryptionOptions : OrganizerBaseOptions
    {
        private string ownerPassword;
        private string userPassword;
        private DraneZo.Facades.DocumentPrivilege documentPrivilege;
        private CryptoAlgorithm cryptoAlgorithm;

        /// <summary>
        /// Create an instance of the <see cref="EncryptionOptions"/> class.
        /// </summary>
        /// <param name="ownerPassword">The owner password.</param>
        /// <param name="userPassword">The user password.</param>
        /// <param name="documentPrivilege">The document privilege.</param>
        /// <param name="cryptoAlgorithm">The crypto algorithm.</param>
        public EncryptionOptions(string ownerPassword, string userPassword, DraneZo.Facades.DocumentPrivilege documentPrivilege, CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
        {
            // The constructor goes through the public setters, so constructor values and later
            // assignments are stored the same way, with no validation.
            this.OwnerPassword = ownerPassword;
            this.UserPassword = userPassword;
            this.DocumentPrivilege = documentPrivilege;
            // When the caller omits the last argument, AESx256 is used.
            this.CryptoAlgorithm = cryptoAlgorithm;
        }

        /// <summary>
        /// Gets or sets the owner password.
        /// </summary>
        /// <value>
        /// The owner password.
        /// </value>
        public string OwnerPassword
        {
            // In PDF encryption the owner password lifts the restrictions set by the permissions.
            // It is stored as given, null or empty included.
            get { return this.ownerPassword; }
            set { this.ownerPassword = value; }
        }

        /// <summary>
        /// Gets or sets the user password.
        /// </summary>
        /// <value>
        /// The user password.
        /// </value>
        public string UserPassword
        {
            // In PDF encryption the user password is the one needed to open the document. It is
            // stored as given.
            get { return this.userPassword; }
            set { this.userPassword = value; }
        }

        /// <summary>
        /// Gets or sets the document privilege.
        /// </summary>
        /// <value>
        /// The document privilege.
        /// </value>
        public DraneZo.Facades.DocumentPrivilege DocumentPrivilege
        {
            // The permissions that apply to users who open the document with the user password.
            get { return this.documentPrivilege; }
            set { this.documentPrivilege = value; }
        }

        /// <summary>
        /// Gets or sets the crypto algorithm.
        /// </summary>
        /// <value>
        /// The crypto algorithm.
        /// </value>
        public CryptoAlgorithm CryptoAlgorithm
        {
            get { return this.cryptoAlgorithm; }
            set { this.cryptoAlgorithm = value; }
        }
    }
}
