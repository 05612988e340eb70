/*
 * Returns a user's form tag strings, narrowed by form statuses.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureFormTagRepository : IRepository<SignatureFormTag>
    {
        string[] GetForUser(string userId, params FormStatus[] statuses);
    }
}
