using GalnoRas.Merger.Domain.Interfaces;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents options for the updating password protection
    /// </summary>
    public class UpdatePasswordOptions : IUpdatePasswordOptions
    {
        private readonly string _newPassword;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdatePasswordOptions" /> class
        /// </summary>
        /// <param name="newPassword">New password to set</param>
        public UpdatePasswordOptions(string newPassword)
        {
            this._newPassword = newPassword;
        }

        /// <summary>
        /// Gets new password
        /// </summary>
        public string NewPassword
        {
            get { return this._newPassword; }
        }
    }
}
