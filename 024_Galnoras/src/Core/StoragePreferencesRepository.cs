/*
 * Reads a user's StoragePreferences rows by joining the UserStoragePrefs link table to
 * StoragePreferences on StoragePreferencesId and filtering by user ID. The three queries differ
 * only in an extra filter (provider or primary flag) and in returning one row or all. Each wraps a
 * DataException in a GalnorasCoreException that keeps the original as the inner exception. Queries
 * run against the _context handed to the base constructor.
 */
namespace Galnoras.Core
{
    using System;
    using System.Data;
    using System.Linq;

    using Galnoras.Core.Exceptions;
    using Galnoras.Data;

    /// <summary>
    /// Implements CRUD pattern for the <see cref="StoragePreferences"/> class
    /// </summary>
    public class StoragePreferencesRepository : EntitiesRepository<StoragePreferences>, IStoragePreferencesRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StoragePreferencesRepository"/> class
        /// </summary>
        /// <param name="context">An entities context</param>
        public StoragePreferencesRepository(IWelletraDb context)
            : base(context)
        {
        }

        /// <summary>
        /// Get storage preferences for the user
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="provider">Storage provider</param>
        /// <returns>Storage preferences for the user</returns>
        public StoragePreferences GetUserPreferences(long userId, Common.StorageProvider provider)
        {
            try
            {
                // The provider enum is cast through byte to int so it can be compared with the
                // integer StorageProviderId column.
                var preferences = 
                            from up in _context.UserStoragePrefs
                            join p in _context.StoragePreferences on up.StoragePreferencesId equals p.Id
                            where
                                 up.UserId == userId 
                                 && p.StorageProviderId == (int)(byte)provider
                            select p;

                // Returns null when the user has no link for this provider. If several links
                // match, no ordering fixes which one is returned.
                return preferences.FirstOrDefault();
            }
            catch (DataException e)
            {
                throw new GalnorasCoreException("An error occured while getting storage preferences for the user. See inner exception for details.", e);
            }
        }

        /// <summary>
        /// Get user's primary preferences
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <returns>User's primary preferences</returns>
        public StoragePreferences GetUserPrimaryPreferences(long userId)
        {
            // Zero or negative IDs are rejected before any query runs. The other two lookups do no
            // such check.
            if (userId <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            try
            {
                // IsPrimary is nullable. A null flag counts as not primary, so only links
                // explicitly set to true qualify.
                var preferences =
                            from up in _context.UserStoragePrefs
                            join p in _context.StoragePreferences on up.StoragePreferencesId equals p.Id
                            where
                                 up.UserId == userId
                                 && (up.IsPrimary ?? false)
                            select p;

                return preferences.FirstOrDefault();
            }
            catch (DataException e)
            {
                throw new GalnorasCoreException("An error occured while getting user's primary storage preferences. See inner exception for details.", e);
            }
        }

        /// <summary>
        /// Get all user's preferences
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <returns>All user's preferences</returns>
        public StoragePreferences[] GetUserPreferences(long userId)
        {
            try
            {
                var preferences =
                    from up in _context.UserStoragePrefs
                    join p in _context.StoragePreferences on up.StoragePreferencesId equals p.Id
                    where
                         up.UserId == userId
                    select p;

                // The LINQ query is deferred and only executes here, inside the try, so errors
                // raised while it runs still get wrapped. A user with no links gets an empty
                // array, not null.
                return preferences.ToArray();
            }
            catch (DataException e)
            {
                throw new GalnorasCoreException("An error occured while getting user's storage preferences. See inner exception for details.", e);
            }
        }
    }
}
