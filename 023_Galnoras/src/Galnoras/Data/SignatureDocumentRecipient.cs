/*
 * Records one recipient of a signature document, linked by the DocumentGuid string, with a Signed
 * flag, and lets IEntity code reach its int Id as a long.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureDocumentRecipient : IEntity
    {
        long IEntity.Id
        {
            get { return Id; }
            // Uses the same narrowing cast as SignatureDocument, so a long outside int range is
            // not kept as given.
            set { Id = (int)value; }
        }

        public int Id { get; set; }
        public string Guid { get; set; }
        public string DocumentGuid { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public bool Signed { get; set; }
    }
}
