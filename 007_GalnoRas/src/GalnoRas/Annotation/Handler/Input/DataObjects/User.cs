/*
 * User is a stored account record, and ToString gives the text used to show it.
 */
namespace GalnoRas.Annotation.Handler.Input.DataObjects
{
    /// <summary>
    /// Stores user account
    /// </summary>
    public class User
        : IEntity
    {
        public long Id { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Guid { get; set; }
        public byte[] Photo { get; set; }

        long IEntity.Id
        {
            get { return this.Id; }
            set { this.Id = value; }
        }

        /// <summary>
        /// Joins first and last name when either is non-empty, treating a null part as empty and
        /// trimming, so FirstName "A" with LastName null gives "A"; when both are empty it falls
        /// back to Email, which may itself be null.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.FirstName) || !string.IsNullOrEmpty(this.LastName))
            {
                return string.Format("{0} {1}", 
                    this.FirstName ?? string.Empty, 
                    this.LastName ?? string.Empty).Trim();
            }
            return this.Email;
        }
    }
}
