/*
 * A reviewer's email and name, with a nullable UserId, so a contact can exist without a linked
 * user.
 */
namespace Galnoras.Data
{
    using System;
    
    public class ReviewerContact
    {   public decimal Id { get; set; }
        public Nullable<long> UserId { get; set; }
        public string EmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public virtual User User { get; set; }
    }
}
