namespace Galnoras.Core
{
    using Galnoras.Core.Exceptions;
    using Galnoras.Data;

    /// <summary>
    /// Provides interface to storage preferences management
    /// </summary>
    public class StoragePreferencesService : ServiceBase<IStoragePreferencesRepository>, IStoragePreferencesService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StoragePreferencesService"/> class
        /// </summary>
        /// <param name="repository">An instance of the <see cref="IStoragePreferencesRepository"/> object</param>
        public StoragePreferencesService(IStoragePreferencesRepository repository)
            : base(repository)
        {
        }
        
        /// <summary>
        /// Gets instance of <see cref="StoragePreferences"/> by Id
        /// </summary>
        /// <param name="id">Storage preferences Id</param>
        /// <returns>An instance of the <see cref="StoragePreferences"/> class</returns>
        public StoragePreferences GetPreferences(decimal id)
        {
            // Whether a missing id gives null or an error is decided by the repository.
            return _repository.Get(id);
        }

        /// <summary>
        /// Get storage preferences for the user
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="provider">Storage provider</param>
        /// <returns>Storage preferences for the user</returns>
        public StoragePreferences GetUserPreferences(long userId, Common.StorageProvider provider)
        {
            // No checks here. GalnorasCoreException from the repository passes through unchanged,
            // and the result is null when nothing matches.
            return _repository.GetUserPreferences(userId, provider);
        }

        /// <summary>
        /// Get user's primary preferences
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <returns>User's primary preferences</returns>
        public StoragePreferences GetUserPrimaryPreferences(long userId)
        {
            // An id of zero or below makes the repository throw ArgumentOutOfRangeException.
            return _repository.GetUserPrimaryPreferences(userId);
        }

        /// <summary>
        /// Get all user's preferences
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <returns>All user's preferences</returns>
        public StoragePreferences[] GetUserPreferences(long userId)
        {
            // Returns an empty array, not null, when the user has no settings.
            return _repository.GetUserPreferences(userId);
        }

        /// <summary>
        /// Add storage preferences
        /// </summary>
        /// <param name="preferences">Storage preferences</param>
        /// <returns>True in case of success</returns>
        public bool AddPreferences(StoragePreferences preferences)
        {
            // The flag comes straight from the repository; this service adds no validation of its
            // own.
            return _repository.Add(preferences);
        }

        /// <summary>
        /// Remove storage preferences
        /// </summary>
        /// <param name="preferences">Storage preferences</param>
        /// <returns>True in success</returns>
        public bool RemovePreferences(StoragePreferences preferences)
        {
            // The flag comes straight from the repository.
            return _repository.Remove(preferences);
        }

        /// <summary>
        /// Update storage preferences
        /// </summary>
        /// <param name="preferences">Storage preferences</param>
        /// <returns>True in success</returns>
        public bool UpdatePreferences(StoragePreferences preferences)
        {
            // The flag comes straight from the repository.
            return _repository.Update(preferences);
        }
    }
}
