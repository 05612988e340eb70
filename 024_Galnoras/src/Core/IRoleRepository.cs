/*
 * Repository for Role records: lookup by role name, all roles, a user's roles by long id or guid
 * string, and adding roles to a user.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IRoleRepository : IRepository<Role>
    {
        Role Get(string roleName);

        Role[] GetRoles();

        Role[] GetUserRoles(long userId);

        Role[] GetUserRoles(string userGuid);

        bool AddRolesUser(Role[] roles, User user);
    }

}
