/*
 * Envelope recipient repository. It looks up a recipient by guid and returns distinct recipients
 * for a user guid, narrowed by envelope statuses.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureEnvelopeRecipientRepository : IRepository<SignatureEnvelopeRecipient>
    {
        SignatureEnvelopeRecipient GetByGuid(string guid);
        SignatureEnvelopeRecipient[] GetByUserGuidDistinct(string guid, params EnvelopeStatus[] statuses);
    }
}
