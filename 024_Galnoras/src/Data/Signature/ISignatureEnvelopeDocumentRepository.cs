/*
 * Envelope document repository. It returns distinct documents for a user guid filtered by params
 * statuses, and looks one up by its final MD5 string.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureEnvelopeDocumentRepository : IRepository<SignatureEnvelopeDocument>
    {
        SignatureEnvelopeDocument[] GetByUserGuidDistinct(string guid, params EnvelopeStatus[] statuses);
        SignatureEnvelopeDocument GetByFinalMd5(string md5);
    }
}
