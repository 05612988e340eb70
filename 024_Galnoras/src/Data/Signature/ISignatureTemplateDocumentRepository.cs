/*
 * Template document repository with one query: distinct template documents for a user guid.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureTemplateDocumentRepository : IRepository<SignatureTemplateDocument>
    {
        SignatureTemplateDocument[] GetByUserGuidDistinct(string guid);
    }
}
