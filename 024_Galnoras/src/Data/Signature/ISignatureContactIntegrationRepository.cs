/*
 * Contact integration repository that adds a lookup of one integration by user id and
 * ContactProvider type.
 */
using Galnoras.Common;
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureContactIntegrationRepository : IRepository<SignatureContactIntegration>
    {
        SignatureContactIntegration GetForUser(long userId, ContactProvider type);
    }
}
