/*
 * Pairs a document's name with its data, both held as strings, for a signing request.
 */
using System.Web;

namespace Galnoras.Data.Signature
{
    public class SignatureSignDocumentDocumentSettings
    {
        public SignatureSignDocumentDocumentSettings() { }

        public string Name { get; set; }
        public string Data { get; set; }
    }
}
