/*
 * Template recipient repository. It looks up a recipient by guid, or returns distinct recipients
 * for a user guid.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureTemplateRecipientRepository : IRepository<SignatureTemplateRecipient>
    {
        SignatureTemplateRecipient GetByGuid(string guid);
        SignatureTemplateRecipient[] GetByUserGuidDistinct(string guid);
    }
}
