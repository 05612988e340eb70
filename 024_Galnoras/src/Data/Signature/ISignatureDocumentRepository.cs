/*
 * Signature document repository that adds a single lookup by guid string.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureDocumentRepository : IRepository<SignatureDocument>
    {
        SignatureDocument GetByGuid(string guid);
    }
}
