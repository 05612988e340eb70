/*
 * Repository for User records: refresh, lookup by email, guid, name, reset token or verification
 * token, the primary user or all users of an account, a filtered and sorted page of users,
 * detailed info, permissions and roles, and role assignment.
 */
using Galnoras.Data;
using System;
using Common = Galnoras.Common;

namespace Galnoras.Core
{
    public interface IUserRepository : IRepository<User>
    {
        void RefreshUser(User user);

        User GetUser(string email);

        User GetUserByGuid(string guid);

        User GetUserByName(string userName);

        User GetUserByResetToken(string token);

        User GetUserByVerifToken(string token);

        User GetPrimaryUser(decimal accountId);

        User[] GetAccountUsers(decimal accountId);

        Common.PagedResult<User> GetUsers(int? page, int? pageSize, string nickName, string firstName, string lastName, DateTime? signupDate, string sortField, bool sortOrder);

        User GetUserInfo(long id);

        Common.Permissions GetPermissions(long userId);
        
        Role[] GetRoles(long userId);

        /// <summary>
        /// Roles can be fetched by long user id or by email string.
        /// </summary>
        Role[] GetRoles(string email);
         
        bool AddUserRole(User user, Role role);

        bool SetUserRoles(User user, Role[] roles);
    }
}
