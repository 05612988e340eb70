using System.Linq;
using System.ComponentModel.DataAnnotations;

using Galnoras.Data;
using Galnoras.Core.Exceptions;
using System.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Default <see cref="IUserStoragePrefsRepository"/> implementation
    /// </summary>
    public class UserStoragePrefsRepository : EntitiesRepository<UserStoragePrefs>, IUserStoragePrefsRepository
    {
        /// <summary>
        /// Initializes new instance of <see cref="UserStoragePrefsRepository"/> class
        /// with specified <see cref="IWelletraDb"/> implementation
        /// </summary>
        /// <param name="context">
        /// Reference to <see cref="IWelletraDb"/> implementation
        /// </param>
        public UserStoragePrefsRepository(IWelletraDb context) : base(context) { }

        /// <summary>
        /// Gets user primary storage preferences
        /// </summary>
        /// <param name="user">
        /// User record
        /// </param>
        /// <returns>
        /// Returns user primary storage preferences
        /// </returns>
        public UserStoragePrefs GetUserPrimaryPreferences(User user)
        {
            try
            {
                // A null IsPrimary counts as not primary. Returns null when no row is flagged;
                // with no ordering, the database picks one if several are. The user must not be
                // null, and the service checks this.
                return _objectSet.Where(up => up.UserId == user.Id && (up.IsPrimary ?? false)).FirstOrDefault();
            }
            catch (DataException e)
            {
                throw new GalnorasCoreException("Can't get user storage preferences", e);
            }
        }

        /// <summary>
        /// Gets user record storage preferences record
        /// </summary>
        /// <param name="user">
        /// User record
        /// </param>
        /// <param name="preferences">
        /// User storage preferences
        /// </param>
        /// <returns>
        /// Returns user storage preferences record
        /// </returns>
        public UserStoragePrefs GetUserPreferences(User user, StoragePreferences preferences)
        {
            try
            {
                // Returns the link row for this user and these preferences, or null when the user
                // was never linked to them.
                return _objectSet.Where(up => up.UserId == user.Id && up.StoragePreferencesId == preferences.Id).FirstOrDefault();
            }
            catch (DataException e)
            {
                throw new GalnorasCoreException("Can't get user storage preferences", e);
            }
        }

    }
}
