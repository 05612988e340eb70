namespace Galnoras.Core
{
    using System.Linq;

    using Galnoras.Auxiliary;
    using Galnoras.Data;

    /// <summary>
    /// The role service.
    /// </summary>
    public class RoleService : ServiceBase<IRoleRepository>, IRoleService
    {
        /// <summary>
        /// The sys admin role name.
        /// </summary>
        public const string SysAdminRoleName = "SysAdmin";

        /// <summary>
        /// The admin role name.
        /// </summary>
        public const string AdminRoleName = "Admin";

        /// <summary>
        /// The user role name.
        /// </summary>
        public const string UserRoleName = "User";

        /// <summary>
        /// The guest role name.
        /// </summary>
        public const string GuestRoleName = "Guest";

        /// <summary>
        /// Initializes a new instance of the <see cref="RoleService"/> class.
        /// </summary>
        /// <param name="repository">
        /// The repository.
        /// </param>
        public RoleService(IRoleRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// The get role.
        /// </summary>
        /// <param name="roleName">
        /// The role name.
        /// </param>
        /// <returns>
        /// The returns the <see cref="Role"/>.
        /// </returns>
        public Role GetRole(string roleName)
        {
            // A null name is rejected here. An empty string still reaches the query and normally
            // matches nothing.
            Throw.IfNull(roleName, "roleName");
            return _repository.Get(roleName);
        }

        /// <summary>
        /// The get sys admin role.
        /// </summary>
        /// <returns>
        /// The returns the <see cref="Role"/>.
        /// </returns>
        public Role GetSysAdminRole()
        {
            // This literal must stay equal to SysAdminRoleName, or the lookup returns null.
            return GetRole("SysAdmin");
        }

        /// <summary>
        /// The get admin role.
        /// </summary>
        /// <returns>
        /// The returns the admin <see cref="Role"/> type.
        /// </returns>
        public Role GetAdminRole()
        {
            // Must match AdminRoleName.
            return GetRole("Admin");
        }

        /// <summary>
        /// The get user role.
        /// </summary>
        /// <returns>
        /// The returns the <see cref="Role"/>.
        /// </returns>
        public Role GetUserRole()
        {
            // Must match UserRoleName, which SetUserRoles also relies on.
            return GetRole("User");
        }

        /// <summary>
        /// The get guest role.
        /// </summary>
        /// <returns>
        /// The returns the <see cref="Role"/>.
        /// </returns>
        public Role GetGuestRole()
        {
            // Must match GuestRoleName.
            return GetRole("Guest");
        }

        /// <summary>
        /// The get user roles.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The returns array of <see cref="Role"/>.
        /// </returns>
        public Role[] GetUserRoles(long userId)
        {
            // Compared as decimal. Judging by the helper's name, zero and negative ids are
            // rejected before any database call.
            Throw.IfNotGreater<decimal>(userId, 0, "userId");
            return _repository.GetUserRoles(userId);
        }

        /// <summary>
        /// The get roles.
        /// </summary>
        /// <returns>
        /// The returns the array od role objects.
        /// </returns>
        public Role[] GetRoles()
        {
            return _repository.GetRoles();
        }

        /// <summary>
        /// The get user roles.
        /// </summary>
        /// <param name="userGuid">
        /// The user guid.
        /// </param>
        /// <returns>
        /// The list of roles.
        /// </returns>
        public Role[] GetUserRoles(string userGuid)
        {
            // Only null is rejected. An empty guid runs the query and yields an empty array.
            Throw.IfNull(userGuid, "userGuid");
            return _repository.GetUserRoles(userGuid);
        }

        /// <summary>
        /// The set user roles.
        /// </summary>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <param name="roles">
        /// The roles.
        /// </param>
        /// <returns>
        /// The true.
        /// </returns>
        public bool SetUserRoles(User user, Role[] roles)
        {
            Throw.IfNull(user, "user");
            Throw.IfNull(roles, "roles");

            // Drops the User role only when the user already holds it, so it is not linked twice.
            // Any other role the user already has is passed through unchanged. Example: the user
            // holds User, and roles is [User, Admin]; only Admin is added.
            var removed = roles.Where(node => !(node.Name == "User" && user.Roles.Any(role => role.Name == "User"))).ToArray();

            return _repository.AddRolesUser(removed, user);
        }
    }
}
