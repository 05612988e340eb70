/*
 * Tracks which storage preferences records are linked to each user and which link is primary,
 * using only the injected repository. Adding a primary link reads the current primary, inserts the
 * new link, then demotes the old one. Setting a primary link checks that the target link exists,
 * demotes the current primary, then promotes the target.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Galnoras.Data;
using Galnoras.Auxiliary;

namespace Galnoras.Core
{
    /// <summary>
    /// Default <see cref="IUserStoragePrefsService"/> implementation
    /// </summary>
    public class UserStoragePrefsService : ServiceBase<IUserStoragePrefsRepository>, IUserStoragePrefsService
    {
        /// <summary>
        /// Initializes new instance of <see cref="UserStoragePrefsService"/> class 
        /// with specified <see cref="IUserStoragePrefsRepository"/> implementation
        /// </summary>
        /// <param name="repository">
        /// Reference to <see cref="IUserStoragePrefsRepository"/> implementation
        /// </param>
        public UserStoragePrefsService(IUserStoragePrefsRepository repository)
            : base(repository) { }

        public bool AddUserStoragePrefs(User user, StoragePreferences preferences, bool primary = true)
        {
            Throw.IfNull(user, "user");
            Throw.IfNull(preferences, "preferences");

            // Read before the insert so the query returns the existing primary link rather than
            // the row about to be added.
            UserStoragePrefs primaryPref =
                primary ? _repository.GetUserPrimaryPreferences(user) : null;

            UserStoragePrefs userPrefs = new UserStoragePrefs()
            {
                UserId = user.Id,
                StoragePreferencesId = preferences.Id,
                IsPrimary = primary
            };

            if (_repository.Add(userPrefs))
            {
                if (primary && primaryPref != null)
                {
                    primaryPref.IsPrimary = false;
                    // The caller gets the demotion's result, so false here means the new link was
                    // already added.
                    return _repository.Update(primaryPref);
                }
                // Reached for non-primary links, and for a first primary link when none existed.
                return true;
            }
            else
                return false;
        }

        public bool SetUserPrimaryStoragePrefs(User user, StoragePreferences preferences)
        {
            Throw.IfNull(user, "user");
            Throw.IfNull(preferences, "preferences");

            // The user must already be linked to these preferences; nothing is changed otherwise.
            UserStoragePrefs targetPrefs = _repository.GetUserPreferences(user, preferences);
            if (targetPrefs == null)
                return false;

            UserStoragePrefs userPrefs = 
                _repository.GetUserPrimaryPreferences(user);
            
            if (userPrefs != null)
            {
                userPrefs.IsPrimary = false;
                // This update's result is ignored; only the promotion's result is returned. If the
                // target is already primary, it is demoted here and promoted again below, ending
                // primary.
                _repository.Update(userPrefs);
            }

            userPrefs = targetPrefs;

            if (userPrefs != null)
            {
                userPrefs.IsPrimary = true;
                return _repository.Update(userPrefs);
            }

            // A user with no link to these preferences returns false above, before any demotion.
            return false;
        }

        public bool RemoveUserStoragePrefs(UserStoragePrefs preferences)
        {
            Throw.IfNull(preferences, "preferences");
            return _repository.Remove(preferences);
        }
    }
}
