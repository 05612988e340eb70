using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Constructor to pass document privilare, password and crypto algorithm
    /// </summary>
    public class EncryptionOptions : OrganizerBaseOptions
    {
        #region Members

        string m_ownerPassword;
        string m_userPassword;
        DocumentPrivilege m_documentPrivilege;
        CryptoAlgorithm m_cryptoAlgorithm;
        #endregion

        #region Public methods
        /// <summary>
        /// AES-256 is used when the caller passes no algorithm. Both passwords and the privilege
        /// are stored as given, with no checks for null or empty values.
        /// </summary>
        public EncryptionOptions(string ownerPassword, string userPassword, DocumentPrivilege documentPrivilege, CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
        {
            OwnerPassword = ownerPassword;
            UserPassword = userPassword;
            DocumentPrivilege = documentPrivilege;
            CryptoAlgorithm = cryptoAlgorithm;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Password for encrypted document.
        /// </summary>
        public string OwnerPassword { get => m_ownerPassword;
            set => m_ownerPassword = value;
        }

        /// <summary>
        /// Password for encrypted document.
        /// </summary>
        public string UserPassword { get => m_userPassword;
            set => m_userPassword = value;
        }

        /// <summary>
        /// Privilege for encrypted document.
        /// </summary>
        public DocumentPrivilege DocumentPrivilege { get => m_documentPrivilege;
            set => m_documentPrivilege = value;
        }
        /// <summary>
        /// Encryption algorithm.
        /// </summary>
        public CryptoAlgorithm CryptoAlgorithm { get => m_cryptoAlgorithm;
            set => m_cryptoAlgorithm = value;
        }
        #endregion
    }
}
