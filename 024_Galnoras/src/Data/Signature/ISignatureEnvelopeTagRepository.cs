/*
 * Returns a user's envelope tag strings, with the user id given as a string and the results
 * narrowed by statuses.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureEnvelopeTagRepository : IRepository<SignatureEnvelopeTag>
    {
        string[] GetForUser(string userId, params EnvelopeStatus[] statuses);
    }
}
