namespace DraneZo.LowCode
{
    /// <summary>
    /// Class representing options for PDF documents decryption
    /// </summary>
    public class DecryptionOptions : OrganizerBaseOptions
    {
        #region Constructors and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DecryptionOptions"/> class using user document open password
        /// </summary>
        /// <param name="ownerPassword">Owner password to decrypt the document</param>
        public DecryptionOptions(string ownerPassword) :
            base()
        {
            // The password is stored without any check, so null or empty values are accepted here.
            this.OwnerPassword = ownerPassword;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Password to open encrypted document.
        /// </summary>
        /// <value>Owner password to decrypt the document.</value>
        public string OwnerPassword
        {
            get; set;
        }

        #endregion
    }
}
