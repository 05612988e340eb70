using System;
using System.ComponentModel.DataAnnotations;

using Galnoras.Data;
using Galnoras.Common;
using Galnoras.Security;

namespace Galnoras.Core
{
    /// <summary>
    /// Default <see cref="IUserService"/> implementation
    /// </summary>
    public class UserService : ServiceBase<IUserRepository>, IUserService
    {
        /// <summary>
        /// Initializes new instance of <see cref="UserService"/> class 
        /// with specified <see cref="IUserRepository"/> implementation
        /// </summary>
        /// <param name="repository">
        /// Reference to <see cref="IUserRepository"/> implementation
        /// </param>
        public UserService(IUserRepository repository)
            : base(repository) { }

        /// <summary>
        /// Returns user records by user name
        /// </summary>
        /// <param name="userName">
        /// User name
        /// </param>
        /// <returns>
        /// User record
        /// </returns>
        /// <exception cref="ArgumentNullException"/>
        public User GetUserByName(string userName)
        {
            // Whitespace-only names are rejected here, while GetUser(string) below lets them
            // through to the repository.
            if (string.IsNullOrWhiteSpace(userName))
                throw new ArgumentNullException("No user name was specified.");

            return _repository.GetUserByName(userName);
        }

        /// <summary>
        /// Returns user record by user email
        /// </summary>
        /// <param name="email">
        /// User email
        /// </param>
        /// <returns>
        /// User record
        /// </returns>
        /// <exception cref="ArgumentNullException"/>
        public User GetUser(string email)
        {
            // Only null and empty are rejected; a whitespace-only email still reaches the
            // repository.
            if (string.IsNullOrEmpty(email))
                throw new ArgumentNullException();

            return _repository.GetUser(email);
        }

        /// <summary>
        /// Adds new user record
        /// </summary>
        /// <param name="user">
        /// User record to add
        /// </param>
        /// <returns>
        /// Returns <b>true</b> if new user record was successfully added
        /// </returns>
        public bool AddUser(User user)
        {
            // No null check in this service: AddUser, RemoveUser and UpdateUser hand the record to
            // the repository as given.
            return _repository.Add(user);
        }

        /// <summary>
        /// Removes user record
        /// </summary>
        /// <param name="user">
        /// Existed record to remove
        /// </param>
        /// <returns>
        /// Returns <b>true</b> if record was success removed
        /// </returns>
        public bool RemoveUser(User user)
        {
            return _repository.Remove(user);
        }

        /// <summary>
        /// Updates existed user record
        /// </summary>
        /// <param name="user">
        /// Existen user record to update
        /// </param>
        /// <returns>
        /// Returns <b>true</b> if user record was successfully updated
        /// </returns>
        public bool UpdateUser(User user)
        {
            return _repository.Update(user);
        }

        /// <summary>
        /// Refreshes user record
        /// </summary>
        /// <param name="user">
        /// Existen user record to refresh
        /// </param>
        public void RefreshUser(User user)
        {
            _repository.RefreshUser(user);
        }

        /// <summary>
        /// Returns user record by user ID
        /// </summary>
        /// <param name="userId">
        /// User ID
        /// </param>
        /// <returns>
        /// User record
        /// </returns>
        public User GetUser(long userId)
        {
            return _repository.Get(userId);
        }

        /// <summary>
        /// Returns user record by user guid
        /// </summary>
        /// <param name="guid">
        /// User guid
        /// </param>
        /// <returns>
        /// User record
        /// </returns>
        public User GetUserByGuid(string guid)
        {
            // Passed on without validation, as are the token lookups below, so a null or empty
            // value goes straight to the repository.
            return _repository.GetUserByGuid(guid);
        }

        /// <summary>
        /// Returns user record by password reset token
        /// </summary>
        /// <param name="token">
        /// Password reset token
        /// </param>
        /// <returns>
        /// User record
        /// </returns>
        public User GetUserByResetToken(string token)
        {
            return _repository.GetUserByResetToken(token);
        }

        /// <summary>
        /// Returns account record by account email verification token
        /// </summary>
        /// <param name="token">
        /// User email verification token
        /// </param>
        /// <returns>
        /// User record
        /// </returns>
        public User GetUserByVerifToken(string token)
        {
            return _repository.GetUserByVerifToken(token);
        }

        /// <summary>
        /// Returns account primary user record
        /// </summary>
        /// <param name="accountId">
        /// Account ID
        /// </param>
        /// <returns>
        /// User record
        /// </returns>
        public User GetPrimaryUser(decimal accountId)
        {
            // Account IDs are decimal here, while user IDs elsewhere in this class are long; both
            // are passed through as received.
            return _repository.GetPrimaryUser(accountId);
        }

        /// <summary>
        /// Returns account users
        /// </summary>
        /// <param name="accountId">
        /// Account ID
        /// </param>
        /// <returns>
        /// User records
        /// </returns>
        public User[] GetAccountUsers(decimal accountId)
        {
            return _repository.GetAccountUsers(accountId);
        }

        /// <summary>
        /// Filters, paging and sort values are forwarded unchanged; a null page or pageSize is left
        /// to the repository.
        /// </summary>
        public PagedResult<User> GetUsers(int? page, int? pageSize,
            string nickName, string firstName, string lastName, DateTime? signupDate, string sortField, bool sortOrder)
        {
            return _repository.GetUsers(page, pageSize,
                nickName, firstName, lastName, signupDate, sortField, sortOrder);
        }

        public User GetUserInfo(long id)
        {
            return _repository.GetUserInfo(id);
        }

        /// <summary>
        /// Gets user permissions
        /// </summary>
        /// <param name="userId">
        /// User ID
        /// </param>
        /// <returns>
        /// Returns user permissions
        /// </returns>
        public Permissions GetPermissions(long userId)
        {
            return _repository.GetPermissions(userId);
        }

        public Role[] GetRoles(long userId)
        {
            return _repository.GetRoles(userId);
        }

        /// <summary>
        /// Role lookups by ID and by email are separate repository calls, and neither argument is
        /// checked here.
        /// </summary>
        public Role[] GetRoles(string email)
        {
            return _repository.GetRoles(email);
        }

        public bool AddUserRole(User user, Role role)
        {
            return _repository.AddUserRole(user, role);
        }

        public bool SetUserRoles(User user, Role[] roles)
        {
            return _repository.SetUserRoles(user, roles);
        }
        
        /// <summary>
        /// Only the reset token changes; the password itself is not touched here.
        /// </summary>
        public bool ResetPassword(User user)
        {
            if (user == null)
                throw new ArgumentNullException("No user was specified");

            // The new token overwrites any earlier one, so once saved, an earlier reset token is
            // no longer stored on the user.
            user.PswdResetToken = KeyGenerator.Generate(64); 
            // The token is set before saving. If UpdateUser returns false, the in-memory user
            // still carries the new token even though it was not stored.
            return this.UpdateUser(user);
        }
    }
}
