namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides options for configuring the document's decryption.
    /// </summary>
    public class DecryptionOptions: OrganizerBaseOptions
    {
        private string _ownerPassword;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DecryptionOptions"/> class.
        /// </summary>
        public DecryptionOptions(string ownerPassword)
        {
            // Stored as given; a null or empty password is not rejected here.
            OwnerPassword = ownerPassword;
        }
        
        /// <summary>
        /// Gets or sets the owner password.
        /// </summary>
        public string OwnerPassword
        {
            get => _ownerPassword;
            set => _ownerPassword = value;
        }
    }
}
