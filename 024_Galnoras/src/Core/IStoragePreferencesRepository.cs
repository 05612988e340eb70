/*
 * Repository for StoragePreferences queried per user id: one entry by StorageProvider, the primary
 * entry, or all entries as an array.
 */
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IStoragePreferencesRepository : IRepository<StoragePreferences>
    {
        StoragePreferences GetUserPreferences(long userId, StorageProvider provider);

        StoragePreferences GetUserPrimaryPreferences(long userId);

        StoragePreferences[] GetUserPreferences(long userId);
    }
}
