using System;
using System.Text.RegularExpressions;
using System.Data.EntityClient;

using Galnoras.Data;
using System.ComponentModel.DataAnnotations;

namespace Galnoras.Core
{
    /// <summary>
    /// Default <see cref="IUserEmailService"/> implementation
    /// </summary>
    public class UserEmailService : ServiceBase<IUserEmailRepository>, IUserEmailService
    {
        /// <summary>
        /// Initializes new instance of <see cref="UserEmailService"/> class 
        /// with specified <see cref="IUserEmailRepository"/> implementation
        /// </summary>
        /// <param name="repository">
        /// Reference to <see cref="IUserEmailRepository"/> implementation.
        /// </param>
        public UserEmailService(IUserEmailRepository repository)
            : base(repository) { }

        /// <summary>
        /// Returns user primary email record
        /// </summary>
        /// <param name="userId">
        /// User ID
        /// </param>
        /// <returns>
        /// user email record
        /// </returns>
        public UserEmail GetPrimaryUserEmail(long userId)
        {
            return _repository.GetPrimaryUserEmail(userId);
        }

        /// <summary>
        /// Adds new user email record
        /// </summary>
        /// <param name="usrEmail">
        /// New user email record
        /// </param>
        /// <returns>
        /// Returns <b>true</b> if new user email record was added
        /// </returns>
        /// <exception cref="ArgumentNullException"/>
        public bool AddUserEmail(UserEmail usrEmail)
        {
            // The null check is done here, so the repository's Add only ever receives a record.
            // Remove and Update below follow the same rule.
            if (usrEmail == null)
                throw new ArgumentNullException("No user email was specified");

            return _repository.Add(usrEmail);
        }

        /// <summary>
        /// Removes user email record
        /// </summary>
        /// <param name="usrEmail">
        /// Existed user email record
        /// </param>
        /// <returns>
        /// Returns <b>true</b> if user email record was successfuly removed
        /// </returns>
        /// <exception cref="ArgumentNullException"/>
        public bool RemoveUserEmail(UserEmail usrEmail)
        {
            if (usrEmail == null)
                throw new ArgumentNullException("No user email was specified");

            return _repository.Remove(usrEmail);
        }

        /// <summary>
        /// Updates existed user email record
        /// </summary>
        /// <param name="usrEmail">
        /// Existed user email record to update
        /// </param>
        /// <returns>
        /// Returns <b>true</b> if user record was successfully updated
        /// </returns>
        /// <exception cref="ArgumentNullException"/>
        public bool UpdateUserEmail(UserEmail usrEmail)
        {
            if (usrEmail == null)
                throw new ArgumentNullException("No user email was specified");

            return _repository.Update(usrEmail);
        }

        /// <summary>
        /// Returns user email record by user ID
        /// </summary>
        /// <param name="id">
        /// User email ID
        /// </param>
        /// <returns>
        /// User email record
        /// </returns>
        public UserEmail GetUserEmail(decimal id)
        {
            // id is passed unchanged to the repository's generic Get; unlike the overloads below,
            // this lookup does not filter on UserId.
            return _repository.Get(id);
        }

        /// <summary>
        /// Returns user email record by email
        /// </summary>
        /// <param name="email">
        /// User email entry
        /// </param>
        /// <returns>
        /// User email record
        /// </returns>
        public UserEmail GetUserEmail(string email)
        {
            return _repository.GetUserEmail(email);
        }

        /// <summary>
        /// Returns user email records by user record 
        /// </summary>
        /// <param name="usr">
        /// User record
        /// </param>
        /// <returns>
        /// User email records
        /// </returns>
        public UserEmail[] GetUserEmailsByUser(User usr)
        {
            // A null usr makes the repository throw ArgumentNullException before any query runs.
            return _repository.GetUserEmailsByUser(usr);
        }
        
        /// <summary>
        /// Returns user email records by user ID 
        /// </summary>
        /// <param name="usrId">
        /// User ID
        /// </param>
        /// <returns>
        /// User email records
        /// </returns>
        public UserEmail[] GetUserEmailsByUser(decimal usrId)
        {
            return _repository.GetUserEmailsByUser(usrId);
        }

        /// <summary>
        /// Checks format only, not that the mailbox exists. A null email throws
        /// ArgumentNullException from Regex.IsMatch.
        /// </summary>
        public bool IsValid(string email)
        {
            return  Regex.IsMatch(email, @"^[a-zA-Z0-9](?:[\w\.+-]*[a-zA-Z0-9])?@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");
        }
    }
}
