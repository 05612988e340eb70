/*
 * Repository for UserStoragePrefs links, looked up as a user's primary entry or for one user and
 * StoragePreferences pair.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IUserStoragePrefsRepository : IRepository<UserStoragePrefs>
    {
        UserStoragePrefs GetUserPrimaryPreferences(User user);

        UserStoragePrefs GetUserPreferences(User user, StoragePreferences preferences);
        
    }
}
