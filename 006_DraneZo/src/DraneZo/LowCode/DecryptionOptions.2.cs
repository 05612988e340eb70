/*
 * Organizer options that carry the owner password given at construction, which stays settable
 * afterwards.
 */
namespace DraneZo.LowCode
{
    public class DecryptionOptions : OrganizerBaseOptions
    {
        public DecryptionOptions(string ownerPassword)
        {
            OwnerPassword = ownerPassword;
        }

        public string OwnerPassword { get; set; }
    }
}
