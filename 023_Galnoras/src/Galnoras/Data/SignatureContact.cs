/*
 * Holds one saved contact's first name, last name and email, tied to its owner by the numeric
 * UserId and the Users navigation property.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureContact
    {
        public decimal Id { get; set; }
        public string Guid { get; set; }
        public long UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    
        public virtual User Users { get; set; }
    }
}
