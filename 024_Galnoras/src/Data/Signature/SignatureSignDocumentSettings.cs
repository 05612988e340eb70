/*
 * Bundles a signing request: arrays of documents and signers, using the classes beside it, plus
 * watermark text and a watermark image held as a string.
 */
using System.Web;

namespace Galnoras.Data.Signature
{
    public class SignatureSignDocumentSettings
    {
        public SignatureSignDocumentSettings() { }

        public SignatureSignDocumentDocumentSettings[] Documents { get; set; }
        public SignatureSignDocumentSignerSettings[] Signers { get; set; }
        public string WaterMarkText { get; set; }
        public string WaterMarkImage { get; set; }
    }
}
