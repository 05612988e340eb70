using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Carries what encryption needs: the owner password, the user password for opening the file,
    /// the granted privileges and the algorithm.
    /// </summary>
    public class EncryptionOptions : OrganizerBaseOptions
    {
        private string ownerPassword;
        private string userPassword;
        private DraneZo.Facades.DocumentPrivilege documentPrivilege;
        private CryptoAlgorithm cryptoAlgorithm;

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptionOptions"/> class.
        /// </summary>
        /// <param name="ownerPassword">The password for encrypting the PDF file.</param>
        /// <param name="userPassword">The user password for opening the encrypted PDF file.</param>
        /// <param name="documentPrivilege">Document privileges for the encrypted PDF file.</param>
        /// <param name="cryptoAlgorithm">The crypto algorithm used for encryption (default is AESx256).</param>
        public EncryptionOptions(string ownerPassword, string userPassword, DraneZo.Facades.DocumentPrivilege documentPrivilege, CryptoAlgorithm cryptoAlgorithm = DraneZo.CryptoAlgorithm.AESx256)
        {
            // When no algorithm is passed, AESx256 is used; all four values can still be changed
            // afterwards through the properties.
            OwnerPassword = ownerPassword;
            UserPassword = userPassword;
            DocumentPrivilege = documentPrivilege;
            CryptoAlgorithm = cryptoAlgorithm;
        }

        /// <summary>
        /// The password for encrypting the PDF file.
        /// </summary>
        public string OwnerPassword { get { return ownerPassword; } set { ownerPassword = value; } }
        
        /// <summary>
        /// The user password for opening the encrypted PDF file.
        /// </summary>
        public string UserPassword { get { return userPassword; } set { userPassword = value; } }
        
        /// <summary>
        /// Document privileges for the encrypted PDF file.
        /// </summary>
        public DraneZo.Facades.DocumentPrivilege DocumentPrivilege { get { return documentPrivilege; } set { documentPrivilege = value; } }
        
        /// <summary>
        /// The crypto algorithm used for encryption (default is AESx256).
        /// </summary>
        public CryptoAlgorithm CryptoAlgorithm { get { return cryptoAlgorithm; } set { cryptoAlgorithm = value; } }
    }
}
