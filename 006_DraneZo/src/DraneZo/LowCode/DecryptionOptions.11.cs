using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Carries the owner password used to decrypt; it is set in the constructor and can be replaced
    /// later through the property.
    /// </summary>
    public class DecryptionOptions : OrganizerBaseOptions
    {
        private string ownerPassword;

        /// <summary>
        /// Initializes a new instance of the <see cref="DecryptionOptions"/> class.
        /// </summary>
        /// <param name="ownerPassword">The password for decrypting the PDF file.</param>
        public DecryptionOptions(string ownerPassword) {
			OwnerPassword = ownerPassword;
		}

        /// <summary>
        /// Gets the owner password for decrypting the PDF file.
        /// </summary>
        public string OwnerPassword { get { return ownerPassword; } set { ownerPassword = value; } }
    }
}
