/*
 * Declares one operation that sets a UserAddress from country, state and city names.
 */
using Galnoras.Data;

namespace Galnoras.Core.Application
{
    public interface IBillingAddressManagementService
    {
        void SetUserAddress(string country, string state, string city, UserAddress address);

    }
}
