/*
 * Declares StoragePreferences lookups by id, by user and StorageProvider, a user's primary entry
 * or all of a user's entries, plus add, remove and update returning booleans.
 */
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IStoragePreferencesService
    {
        StoragePreferences GetPreferences(decimal id);

        StoragePreferences GetUserPreferences(long userId, StorageProvider provider);

        StoragePreferences GetUserPrimaryPreferences(long userId);

        /// <summary>
        /// The overload without a provider returns an array instead of a single entry.
        /// </summary>
        StoragePreferences[] GetUserPreferences(long userId);


        bool AddPreferences(StoragePreferences preferences);

        bool RemovePreferences(StoragePreferences preferences);

        bool UpdatePreferences(StoragePreferences preferences);
    }
}
