using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Contains options for encrypting a PDF file with password(s), applying document protection privileges and cryptographically strong password-based key derivation functions with AES or RC4 algorithms.
    /// </summary>
    /// <seealso cref="DraneZo.LowCode.OrganizerBaseOptions" />
    public class EncryptionOptions : OrganizerBaseOptions
    {
        private string _ownerPassword;
        private string _userPassword;
        /// <summary>
        /// Holds the caller's privilege object by reference, so later changes to that object are
        /// seen here.
        /// </summary>
        private DocumentPrivilege _documentPrivilege;
        private CryptoAlgorithm _cryptoAlgorithm;

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptionOptions"/> class.
        /// </summary>
        /// <param name="ownerPassword">The owner password for the document.</param>
        /// <param name="userPassword">The user password for the document.</param>
        /// <param name="documentPrivilege">DocumentPrivilege class defines properties to set privilege for document permissions.</param>
        /// <param name="cryptoAlgorithm">Represents the password-based key derivation function.</param>
        public EncryptionOptions(string ownerPassword, string userPassword, DocumentPrivilege documentPrivilege, CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
        {
            // Values are stored as given. Nothing checks that the passwords are non-null or differ
            // from each other, or that a privilege object is supplied.
            OwnerPassword = ownerPassword;
            UserPassword = userPassword;
            DocumentPrivilege = documentPrivilege;
            // This is AESx256 when the caller omits the argument.
            CryptoAlgorithm = cryptoAlgorithm;
        }

        /// <summary>
        /// Gets or sets the owner password.
        /// </summary>
        /// <value>
        /// The owner password.
        /// </value>
        public string OwnerPassword 
        {
            get
            {
                return _ownerPassword;
            }
            set
            {
                _ownerPassword = value;
            }
        }

        /// <summary>
        /// Gets or sets the user password.
        /// </summary>
        /// <value>
        /// The user password.
        /// </value>
        public string UserPassword
        {
            get
            {
                return _userPassword;
            }
            set
            {
                _userPassword = value;
            }
        }

        /// <summary>
        /// DocumentPrivilege class defines properties to set privilege for document permissions.
        /// </summary>
        /// <value>
        /// The document privilege.
        /// </value>
        public DocumentPrivilege DocumentPrivilege
        {
            get
            {
                return _documentPrivilege;
            }
            set
            {
                _documentPrivilege = value;
            }
        }

        /// <summary>
        /// Gets or sets the crypto algorithm.
        /// Represent the password-based key derivation function.
        /// </summary>
        /// <value>
        /// The crypto algorithm.
        /// </value>
        public CryptoAlgorithm CryptoAlgorithm
        {
            get
            {
                return _cryptoAlgorithm;
            }
            set
            {
                _cryptoAlgorithm = value;
            }
        }
    }
}
