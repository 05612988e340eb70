/*
 * Declares role lookups by name or for the system admin, admin, user and guest roles, listing all
 * roles or a user's roles, and setting a user's roles.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IRoleService
    {
        Role GetRole(string roleName);

        Role GetSysAdminRole();

        Role GetAdminRole();

        Role GetUserRole();

        Role GetGuestRole();

        Role[] GetRoles();

        Role[] GetUserRoles(long userId);

        Role[] GetUserRoles(string userGuid);

        bool SetUserRoles(User user, Role[] roles);
    }
}
