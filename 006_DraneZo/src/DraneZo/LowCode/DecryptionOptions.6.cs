namespace DraneZo.LowCode
{
    /// <summary>
    /// Constructor to pass document password
    /// </summary>
    public class DecryptionOptions: OrganizerBaseOptions
    {
        #region Members
        
        string m_ownerPassword;
        
        #endregion
        
        #region Public methods
        /// <summary>
        /// The password is stored as given. Null or empty values are not rejected here.
        /// </summary>
        public DecryptionOptions(string ownerPassword)
        {
            OwnerPassword = ownerPassword;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Password to decrypted document.
        /// </summary>
        public string OwnerPassword { get => m_ownerPassword;
            set => m_ownerPassword = value;
        }
        #endregion
    }
}
