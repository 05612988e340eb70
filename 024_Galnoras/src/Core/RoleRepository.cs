namespace Galnoras.Core
{
    using System;
    using System.Data;
    using System.Linq;

    using Galnoras.Core.Exceptions;
    using Galnoras.Data;

    /// <summary>
    /// The role repository.
    /// </summary>
    public class RoleRepository : EntitiesRepository<Role>, IRoleRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoleRepository"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        public RoleRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="roleName">
        /// The role name.
        /// </param>
        /// <returns>
        /// The returns the <see cref="Role"/>.
        /// </returns>
        public Role Get(string roleName)
        {
            // ToArray and FirstOrDefault run the query inside the try, so store failures surface
            // here as DataException and get wrapped.
            try
            {
                // Returns null when no role has this exact name.
                return _context.Roles.FirstOrDefault(item => item.Name == roleName);
            }
            catch (DataException exc)
            {
                throw new GalnorasCoreException("Failed to get the role", exc);
            }
        }

        /// <summary>
        /// The get user roles.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The array of user roles.
        /// </returns>
        public Role[] GetUserRoles(long userId)
        {
            try
            {
                // Roles linked to the user with this id; an unknown id gives an empty array.
                return _context.Roles.Where(item => item.Users.Any(it => it.Id == userId)).ToArray();
            }
            catch (DataException exc)
            {
                throw new GalnorasCoreException("Failed to get the user roles", exc);
            }
        }

        /// <summary>
        /// The get roles.
        /// </summary>
        /// <returns>
        /// The returns the array of roles.
        /// </returns>
        public Role[] GetRoles()
        {
            try
            {
                // Loads every role in one query, with no filter or ordering.
                return _objectSet.ToArray();
            }
            catch (DataException exc)
            {
                throw new GalnorasCoreException("Failed to get roles", exc);
            }
        }

        /// <summary>
        /// The get user roles.
        /// </summary>
        /// <param name="userGuid">
        /// The user guid.
        /// </param>
        /// <returns>
        /// The array of user roles.
        /// </returns>
        public Role[] GetUserRoles(string userGuid)
        {
            try
            {
                // An unknown guid gives an empty array, not an error.
                return _context.Roles.Where(item => item.Users.Any(it => it.Guid == userGuid)).ToArray();
            }
            catch (DataException exc)
            {
                throw new GalnorasCoreException("Failed to get the user roles", exc);
            }
        }

        /// <summary>
        /// The add roles 'user'.
        /// </summary>
        /// <param name="roles">
        /// The roles.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <returns>
        /// The returns true if roles adding was success.
        /// </returns>
        public bool AddRolesUser(Role[] roles, User user)
        {
            try
            {
                // Both ends of the many-to-many link are set, so the in-memory User and Role
                // objects agree before saving.
                Array.ForEach(
                    roles,
                    node =>
                        {
                            user.Roles.Add(node);
                            node.Users.Add(user);
                        });
                // One Commit after the loop saves every link together. An empty array still calls
                // Commit and returns true.
                Commit();
                // Failures are thrown, never returned, so callers only ever see true.
                return true;
            }
            catch (DataException exc)
            {
                throw new GalnorasCoreException("Adding roles to user was failed", exc);
            }
        }
    }
}
