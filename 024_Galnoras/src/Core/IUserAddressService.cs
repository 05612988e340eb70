/*
 * Declares add, remove, update and id lookup of UserAddress records; each change returns a bool.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IUserAddressService
    {
        bool AddUserAddress(UserAddress item);

        bool RemoveUserAddress(UserAddress item);

        bool UpdateUserAddress(UserAddress item);


        UserAddress GetUserAddress(decimal id);
        
    }
}
