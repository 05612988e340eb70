using System.Security;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Decryption options for decrypting PDF file.
    /// </summary>
    public class DecryptionOptions : OrganizerBaseOptions
    {
        private string _ownerPassword;

        /// <summary>
        /// Create new instance of <see cref="DecryptionOptions"/>
        /// </summary>
        /// <param name="ownerPassword">The owner password. Required.</param>
        public DecryptionOptions(string ownerPassword)
        {
            // Stored as given; no null or empty check is made here.
            this.OwnerPassword = ownerPassword;
        }

        /// <summary>
        /// The owner password of PDF file.
        /// </summary>
        public string OwnerPassword { get => _ownerPassword; set => _ownerPassword = value; }
    }
}
