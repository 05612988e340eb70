/*
 * Stores one contact with a decimal id, a guid string, a user id, a name and an email, plus a
 * virtual reference to a User.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureContact
    {
        public decimal Id { get; set; }
        public string Guid { get; set; }
        public Int64 UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }

        public virtual User Users { get; set; }
    }
}
