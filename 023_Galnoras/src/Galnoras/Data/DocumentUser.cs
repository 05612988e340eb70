/*
 * Join record tying a user to a document, with an optional status byte, assignment date and owner
 * flag. Each of these optional fields may be null.
 */
using System;

namespace Galnoras.Data
{
    public class DocumentUser
    {
        public decimal DocumentId { get; set; }
        public long UserId { get; set; }
        public Nullable<byte> Status { get; set; }
        public Nullable<System.DateTime> AssignedDate { get; set; }
        public Nullable<bool> IsOwner { get; set; }

        public virtual User User { get; set; }
        public virtual Document Document { get; set; }

    }
}
