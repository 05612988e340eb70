/*
 * Describes a signature document by Guid and names, and lets IEntity code reach its int Id as a
 * long.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class SignatureDocument : IEntity
    {
        /// <summary>
        /// Leaves both collections null, so they must be assigned before items are added.
        /// </summary>
        public SignatureDocument()
        {
        }

        long IEntity.Id
        {
            get { return Id; }
            // Narrows the long to int, so a value outside int range is not kept as given; in an
            // unchecked context 2147483648 becomes -2147483648.
            set { Id = (int)value; }
        }
    
        public int Id { get; set; }
        public string Guid { get; set; }
        public string Name { get; set; }
        public string SignedName { get; set; }
    
        public virtual ICollection<SignatureDocumentField> SignatureDocumentFields { get; set; }
        public virtual ICollection<SignatureDocumentRecipient> SignatureDocumentRecipients { get; set; }
    }
}
