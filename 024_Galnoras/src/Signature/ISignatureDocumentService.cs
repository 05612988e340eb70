/*
 * Signature document service. Add, update and remove each return a bool, and one document is
 * fetched by guid.
 */
using Galnoras.Data;
using Galnoras.Data.Signature;
using Galnoras.Security;
using Galnoras.Utils;

namespace Galnoras.Signature
{
    public interface ISignatureDocumentService
    {
        bool Add(SignatureDocument document);
        bool Update(SignatureDocument document);
        bool Remove(SignatureDocument document);
        SignatureDocument Get(string documentGuid);
    }
}
