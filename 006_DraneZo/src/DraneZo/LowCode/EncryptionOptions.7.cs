using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents encryption options for PDF document.
    /// </summary>
    public class EncryptionOptions : OrganizerBaseOptions
    {
        private string _ownerPassword;
        private string _userPassword;
        private DocumentPrivilege _documentPrivilege;
        private CryptoAlgorithm _cryptoAlgorithm;

        /// <summary>
        /// Create new instance of <see cref="EncryptionOptions"/>
        /// </summary>
        /// <param name="ownerPassword">Owner Password. Required.</param>
        /// <param name="userPassword">User Password. Required.</param>
        /// <param name="documentPrivilege">Document privileges. Required.</param>
        /// <param name="cryptoAlgorithm">The algorithm for encryption. Optional. Default is <see cref="CryptoAlgorithm.AESx256"/></param>
        public EncryptionOptions(string ownerPassword, string userPassword, DocumentPrivilege documentPrivilege, CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
        {
            // All four values are stored as given; no password or privilege check is made here,
            // and each can be replaced later through its setter.
            this.OwnerPassword = ownerPassword;
            this.UserPassword = userPassword;
            this.DocumentPrivilege = documentPrivilege;
            // Callers that omit the last argument get AESx256, and because C# fills in default
            // arguments at the call site, changing that default only affects callers once they are
            // recompiled.
            this.CryptoAlgorithm = cryptoAlgorithm;
        }

        /// <summary>
        /// Owner password of PDF document.
        /// </summary>
        public string OwnerPassword { get => _ownerPassword; set => _ownerPassword = value; }
        /// <summary>
        /// User password of PDF document.
        /// </summary>
        public string UserPassword { get => _userPassword; set => _userPassword = value; }
        /// <summary>
        /// Document privileges.
        /// </summary>
        public DocumentPrivilege DocumentPrivilege { get => _documentPrivilege; set => _documentPrivilege = value; }
        /// <summary>
        /// The encryption algorithm.
        /// </summary>
        public CryptoAlgorithm CryptoAlgorithm { get => _cryptoAlgorithm; set => _cryptoAlgorithm = value; }
    }
}
