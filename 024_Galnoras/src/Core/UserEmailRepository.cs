using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using Galnoras.Data;

using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// Default <see cref="IUserEmailRepository"/> implementation
    /// </summary>
    public class UserEmailRepository : EntitiesRepository<UserEmail>, IUserEmailRepository
    {
        /// <summary>
        /// Initializes new instance of <see cref="UserEmailRepository"/> class
        /// with specified <see cref="IWelletraDb"/> implementation
        /// </summary>
        public UserEmailRepository(IWelletraDb context)
            : base(context) { }

        /// <summary>
        /// Gets user primary email
        /// </summary>
        /// <param name="userId">
        /// User ID
        /// </param>
        /// <returns>
        /// user email record
        /// </returns>
        /// <exception cref="GalnorasCoreException"/>
        public UserEmail GetPrimaryUserEmail(long userId)
        {
            // Only DataException and its subclasses are wrapped in GalnorasCoreException; other
            // exceptions reach the caller unchanged. The same holds for the other lookups in this
            // class.
            try
            {
                // Returns null when the user has no email flagged primary. There is no ordering,
                // so if several rows are flagged, the database decides which one comes back.
                return _context.UserEmails.Where(
                    ue => ue.UserId == userId && (bool)ue.IsPrimary).FirstOrDefault();
            }
            catch (System.Data.DataException e)
            {
                throw new GalnorasCoreException("Can't get primary user email.", e);
            }
        }

        /// <summary>
        /// Returns user email record by email
        /// </summary>
        /// <param name="email">
        /// User email
        /// </param>
        /// <returns>
        /// user email record
        /// </returns>
        /// <exception cref="GalnorasCoreException"/>
        public UserEmail GetUserEmail(string email)
        {
            try
            {
                // Exact match on Address; whether case is ignored depends on the database
                // collation. Returns null when no record has this address.
                return _objectSet.Where(ue => ue.Address == email).FirstOrDefault();
            }
            catch (System.Data.DataException e)
            {
                throw new GalnorasCoreException("Can't get user email.", e);
            }
        }

        /// <summary>
        /// Returns user emails by user record
        /// </summary>
        /// <param name="usr">
        /// User record
        /// </param>
        /// <returns>
        /// user email records
        /// </returns>
        /// <exception cref="GalnorasCoreException"/>
        public UserEmail[] GetUserEmailsByUser(User usr)
        {

            // Checked before the query, so a null user never reaches the expression that reads
            // usr.Id.
            if (usr == null)
                throw new ArgumentNullException("No user where specified.");

            try
            {
                return _context.UserEmails.Where(
                    ue => ue.UserId == usr.Id).ToArray();
            }
            catch (System.Data.DataException e)
            {
                throw new GalnorasCoreException("Can't get user emails by user record.", e);
            }
        }

        /// <summary>
        /// Returns user emails by user ID
        /// </summary>
        /// <param name="usrId">
        /// User ID
        /// </param>
        /// <returns>
        /// user email records
        /// </returns>
        /// <exception cref="GalnorasCoreException"/>
        public UserEmail[] GetUserEmailsByUser(decimal usrId)
        {
            try
            {
                // Returns an empty array, never null, when the user has no emails.
                return _context.UserEmails.Where(
                    ue => ue.UserId == usrId).ToArray();
            }
            catch (System.Data.DataException e)
            {
                throw new GalnorasCoreException("Can't get user emails by user ID.", e);
            }
        }
    }
}
