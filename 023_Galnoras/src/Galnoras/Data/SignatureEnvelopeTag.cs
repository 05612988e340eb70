/*
 * Attaches a named tag to an envelope, holding only the envelope number, the tag name and a
 * virtual reference to the envelope.
 */
namespace Galnoras.Data
{
    public class SignatureEnvelopeTag
    {
        private decimal envelopeId;
        private string name;
        private SignatureEnvelope signatureEnvelope;
    
        public SignatureEnvelopeTag()
        {
        }
    
        public decimal EnvelopeId
        {
            get { return this.envelopeId; }
            set { this.envelopeId = value; }
        }

        /// <summary>
        /// Name is not checked, so null, empty and duplicate names are all stored.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    
        public virtual SignatureEnvelope SignatureEnvelope
        {
            get { return this.signatureEnvelope; }
            set { this.signatureEnvelope = value; }
        }
    }
}
