/*
 * Form document repository. It returns distinct documents for a user guid filtered by form
 * statuses, and looks one up by guid.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureFormDocumentRepository : IRepository<SignatureFormDocument>
    {
        SignatureFormDocument[] GetByUserGuidDistinct(string guid, params FormStatus[] statuses);
        SignatureFormDocument GetByGuid(string guid);
    }
}
