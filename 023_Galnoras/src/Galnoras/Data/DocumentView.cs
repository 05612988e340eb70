/*
 * Plain record of one document view, with a Guid string, view time and navigation to the Document
 * and an optional User.
 */
using System;
namespace Galnoras.Data
{
    public class DocumentView
    {
        public decimal Id { get; set; }

        public decimal DocumentId { get; set; }

        public string Guid { get; set; }

        public System.DateTime ViewedOn { get; set; }

        /// <summary>
        /// Nullable, so a view can be stored without any user id.
        /// </summary>
        public Nullable<long> UserId { get; set; }

        public virtual User User { get; set; }

        public virtual Document Document { get; set; }
    }
}
