/*
 * Declares linking StoragePreferences to a User, removing a link and making preferences primary;
 * primary defaults to true when adding.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IUserStoragePrefsService
    {
        bool AddUserStoragePrefs(User user, StoragePreferences preferences, bool primary = true);

        bool RemoveUserStoragePrefs(UserStoragePrefs preferences);

        bool SetUserPrimaryStoragePrefs(User user, StoragePreferences preferences);
    }
}
