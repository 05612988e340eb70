using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the decryption options when decrypting PDF document.
    /// </summary>
    public class DecryptionOptions : OrganizerBaseOptions
    {
        private string _ownerPassword;

        /// <summary>
        /// Initializes a new <see cref="T:DraneZo.LowCode.DecryptionOptions" /> instance.
        /// </summary>
        /// <param name="ownerPassword">Owner's password.</param>
        public DecryptionOptions(string ownerPassword)
        {
            // The password is stored as given. No null or empty check happens here.
            OwnerPassword = ownerPassword;
        }

        /// <summary>
        /// Gets owner's password to use in encryption option.
        /// </summary>
        public string OwnerPassword
        {
            get
            { return _ownerPassword; }
            set
            { _ownerPassword = value; }
        }
    }
}
