/*
 * Repository contract for BillingAddress that adds one lookup of a user's address by long user id.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IBillingAddressRepository : IRepository<BillingAddress>
    {

        [GenerateKey("BillingAddresses", "GetUserBillingAddress_{0}")]
        Galnoras.Data.BillingAddress GetUserBillingAddress(long userId);

        
    }
}
