using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the encryption options when encrypting PDF document.
    /// </summary>
    public class EncryptionOptions : OrganizerBaseOptions
    {
        /// <summary>
        /// Owner and user passwords are kept separately. Neither is checked for null or empty here.
        /// </summary>
        private string _ownerPassword;

        private string _userPassword;

        private DocumentPrivilege _documentPrivilege;

        /// <summary>
        /// Every value can be changed after construction through its setter.
        /// </summary>
        private CryptoAlgorithm _cryptoAlgorithm;

        /// <summary>
        /// Initializes a new <see cref="T:DraneZo.LowCode.EncryptionOptions" /> instance.
        /// </summary>
        /// <param name="ownerPassword">Owner's password.</param>
        /// <param name="userPassword">User's password.</param>
        /// <param name="documentPrivilege"><see cref="P:DraneZo.LowCode.EncryptionOptions.DocumentPrivilege" />.</param>
        /// <param name="cryptoAlgorithm">The crypto algorithm.</param>
        public EncryptionOptions(string ownerPassword, string userPassword, DocumentPrivilege documentPrivilege, CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
        {
            // All four values are stored as given. When no algorithm is passed, it defaults to
            // AESx256.
            OwnerPassword = ownerPassword;
            UserPassword = userPassword;
            DocumentPrivilege = documentPrivilege;
            CryptoAlgorithm = cryptoAlgorithm;
        }

        /// <summary>
        /// Gets owner's password to use in encryption option.
        /// </summary>
        public string OwnerPassword
        {
            get
            { return _ownerPassword; }
            set
            { _ownerPassword = value; }
        }

        /// <summary>
        /// Gets user's password to use in encryption option.
        /// </summary>
        public string UserPassword
        {
            get
            { return _userPassword; }
            set
            { _userPassword = value; }
        }

        /// <summary>
        /// Gets or sets the privilege of the document.
        /// </summary>
        public DocumentPrivilege DocumentPrivilege
        {
            get
            { return _documentPrivilege; }
            set
            { _documentPrivilege = value; }
        }

        /// <summary>
        /// Gets or sets crypto algorithm in Name.
        /// </summary>
        public CryptoAlgorithm CryptoAlgorithm
        {
            get
            { return _cryptoAlgorithm; }
            set
            { _cryptoAlgorithm = value; }
        }
    }
}
