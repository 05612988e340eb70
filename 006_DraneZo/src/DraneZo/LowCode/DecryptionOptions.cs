namespace DraneZo.LowCode
{
    /// <summary>
    /// Contains core options for decrypting a PDF file.
    /// </summary>
    public class DecryptionOptions : OrganizerBaseOptions
    {
        private string _ownerPassword;

        /// <summary>
        /// Initializes a new instance of the <see cref="DecryptionOptions"/> class.
        /// </summary>
        /// <param name="ownerPassword">The owner password for the input file.</param>
        public DecryptionOptions(string ownerPassword)
        {
            // Stored as given. Null or empty passwords are not rejected here.
            OwnerPassword = ownerPassword;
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
    }
}
