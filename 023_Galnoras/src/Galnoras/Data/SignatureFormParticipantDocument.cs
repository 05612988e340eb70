/*
 * Links one participant to one document by their two decimal ids, keeps a Guid and MD5 string for
 * that document, and references both related objects.
 */
namespace Galnoras.Data
{
    public class SignatureFormParticipantDocument
    {
        public decimal ParticipantId { get; set; }
        public decimal DocumentId { get; set; }
        public string DocumentGuid { get; set; }
        public string DocumentMd5 { get; set; }
    
        public virtual Document Document { get; set; }
        public virtual SignatureFormParticipant SignatureFormParticipant { get; set; }
    }
}
