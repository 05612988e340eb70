/*
 * Declares user add, remove and update returning booleans, plus the same lookups, paging,
 * permissions and role methods as IUserRepository, and a ResetPassword operation.
 */
using Galnoras.Data;
using System;
using Common = Galnoras.Common;

namespace Galnoras.Core
{
    public interface IUserService
    {
        bool AddUser(User user);

        bool RemoveUser(User user);

        bool UpdateUser(User user);

        /// <summary>
        /// RefreshUser returns void, unlike the boolean changes around it.
        /// </summary>
        void RefreshUser(User user);


        /// <summary>
        /// IUserRepository has no GetUser(long) of its own; it gets that lookup through
        /// IRepository's Get(long).
        /// </summary>
        User GetUser(long userId);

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

        Role[] GetRoles(string email);



        bool AddUserRole(User user, Role role);

        bool SetUserRoles(User user, Role[] roles);


        bool ResetPassword(User user);
    }
}
