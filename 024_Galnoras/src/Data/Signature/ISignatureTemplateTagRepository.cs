/*
 * Returns a user's template tag strings, with the user id given as a string and no status filter.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureTemplateTagRepository : IRepository<SignatureTemplateTag>
    {
        string[] GetForUser(string userId);
    }
}
