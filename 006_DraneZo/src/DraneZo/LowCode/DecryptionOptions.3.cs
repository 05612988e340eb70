namespace DraneZo.LowCode
{
    /// <summary>
    /// The decryption options.
    /// </summary>
    public class DecryptionOptions : OrganizerBaseOptions
    {
        private string ownerPassword;

        /// <summary>
        /// Create an instance of the <see cref="DecryptionOptions"/> class.
        /// </summary>
        /// <param name="ownerPassword">The owner password.</param>
        public DecryptionOptions(string ownerPassword)
        {
            // The password is stored as given. Nothing here checks for null or empty, so any
            // checks are left to the code that uses these options.
            this.OwnerPassword = ownerPassword;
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
                return this.ownerPassword;
            }
            set { this.ownerPassword = value; }
        }
    }
}
