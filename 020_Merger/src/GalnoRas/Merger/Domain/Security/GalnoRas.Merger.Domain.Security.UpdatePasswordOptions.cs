using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Security
{
    /// <summary>
    /// Update password options
    /// </summary>
    public class UpdatePasswordOptions : Options.Options
    {
        // new password
        private string newPassword;

        /// <summary>
        /// Instantiate UpdatePasswordOptions object
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="currentPassword">Current password</param>
        /// <param name="newPassword">New password</param>
        public UpdatePasswordOptions(FileFormat fileFormat, string currentPassword, string newPassword) : base(fileFormat, currentPassword)
        {
            // The inherited Password holds the current password, and NewPassword holds the
            // replacement. Either can be null.
            this.NewPassword = newPassword;
        }
        /// <summary>
        /// New password
        /// </summary>
        public string NewPassword { get { return newPassword; } set { newPassword = value; } }
    }
}
