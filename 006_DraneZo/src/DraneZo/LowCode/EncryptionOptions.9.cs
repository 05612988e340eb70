using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Encapsulates encryption of document parameters.
    /// </summary>
    public class EncryptionOptions : OrganizerBaseOptions
    {
        private string m_ownerPassword;
        private string m_userPassword;
        private DocumentPrivilege m_documentPrivilege;

        private CryptoAlgorithm m_cryptoAlgorithm;
        /// <summary>
        /// Constructor of encryption options.
        /// </summary>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="userPassword">User password.</param>
        /// <param name="documentPrivilege">Document privilege.</param>
        /// <param name="cryptoAlgorithm">Crypto algorithm.</param>
        public EncryptionOptions(string ownerPassword, string userPassword, DocumentPrivilege documentPrivilege, CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
        {
            OwnerPassword = ownerPassword;
            UserPassword = userPassword; 
            DocumentPrivilege = documentPrivilege;
            CryptoAlgorithm = cryptoAlgorithm;
        }
        /// <summary>
        /// Gets or sets document owner password.
        /// </summary>
        public string OwnerPassword { get { return m_ownerPassword; } set { m_ownerPassword = value; } }
        /// <summary>
        /// Gets or sets document user password.
        /// </summary>
        public string UserPassword { get { return m_userPassword; } set { m_userPassword = value; } }
        /// <summary>
        /// Gets or sets document privileges.
        /// </summary>
        public DocumentPrivilege DocumentPrivilege { get { return m_documentPrivilege; } set { m_documentPrivilege = value; } }
        /// <summary>
        /// Gets or sets crypto algorithm for encryption.
        /// </summary>
        public CryptoAlgorithm CryptoAlgorithm { get { return m_cryptoAlgorithm; } set { m_cryptoAlgorithm = value; } }
    }
}
