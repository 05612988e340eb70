/*
 * Declares attaching StoragePreferences to a user, making them primary, updating them and looking
 * them up by user id and StorageProvider.
 */
using Galnoras.Data;
using Galnoras.Common;

namespace Galnoras.Core.Application
{
    public interface IUserStoragePrefsManagementService
    {
        /// <summary>
        /// primary defaults to true when omitted.
        /// </summary>
        bool AddUserStoragePreferences(User user, StoragePreferences preferences, bool primary = true);

        bool SetUserPrimaryStoragePreferences(User user, StoragePreferences preferences);

        bool UpdatePreferences(StoragePreferences preferences);
         
        StoragePreferences GetUserPreferences(long userId, StorageProvider provider);

    }
}
