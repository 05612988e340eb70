namespace DraneZo.LowCode
{
    /// <summary>
    /// Encapsulates decryption of document parameters.
    /// </summary>
    public class DecryptionOptions : OrganizerBaseOptions
    {
        private string m_ownerPassword;
        /// <summary>
        /// Constructor of decryption options.
        /// </summary>
        /// <param name="ownerPassword">Owner password.</param>
        public DecryptionOptions(string ownerPassword)
        {
            // Assigned through the property, so a null or empty password is stored as given
            // without any check.
            OwnerPassword = ownerPassword;
        }
        /// <summary>
        /// Gets or sets document owner password.
        /// </summary>
        public string OwnerPassword { get { return m_ownerPassword; } set { m_ownerPassword = value; } }
    }
}
