using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides options for configuring the document's encryption.
    /// </summary>
    public class EncryptionOptions: OrganizerBaseOptions
    {
        private string _ownerPassword;
        private string _userPassword;
        private DocumentPrivilege _documentPrivilege;
        private CryptoAlgorithm _cryptoAlgorithm;

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptionOptions"/> class.
        /// </summary>
        public EncryptionOptions(string ownerPassword,
            string userPassword,
            DocumentPrivilege documentPrivilege,
            CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
        {
            // The algorithm defaults to AESx256 when not passed. Passwords and privileges are
            // stored as given, with no check for null or empty values.
            OwnerPassword = ownerPassword;
            UserPassword = userPassword;
            DocumentPrivilege = documentPrivilege;
            CryptoAlgorithm = cryptoAlgorithm;
        }

        /// <summary>
        /// Gets or sets the owner password.
        /// </summary>
        public string OwnerPassword
        {
            get => _ownerPassword;
            set => _ownerPassword = value;
        }
        
        /// <summary>
        /// Gets or sets the user password.
        /// </summary>
        public string UserPassword
        {
            get => _userPassword;
            set => _userPassword = value;
        }

        /// <summary>
        /// Gets or sets the document privilege.
        /// </summary>
        public DocumentPrivilege DocumentPrivilege
        {
            get => _documentPrivilege;
            set => _documentPrivilege = value;
        }

        /// <summary>
        /// Gets or sets the the cryptographic algorithm.
        /// </summary>
        public CryptoAlgorithm CryptoAlgorithm
        {
            get => _cryptoAlgorithm;
            set => _cryptoAlgorithm = value;
        }
    }
}
