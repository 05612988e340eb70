using System;
using System.Linq;
using System.Data.EntityClient;
using System.ComponentModel.DataAnnotations;

using Galnoras.Data;
using Galnoras.Core.Exceptions;
using Galnoras.Auxiliary;

namespace Galnoras.Core
{
    /// <summary>
    /// Default <see cref="IUserEmbedKeyService"/> implementation
    /// </summary>
    public class UserEmbedKeyService : ServiceBase<IUserEmbedKeyRepository>, IUserEmbedKeyService
    {
        /// <summary>
        /// Initializes new instance of <see cref="UserEmbedKeyService"/> class
        /// with specified <see cref="IUserEmbedKeyRepository"/> implementation
        /// </summary>
        /// <param name="repository">
        /// Reference to <see cref="IUserEmbedKeyRepository"/> implementation
        /// </param>
        public UserEmbedKeyService(IUserEmbedKeyRepository repository)
            : base(repository) { }

        /// <summary>
        /// Marks every key of the user in this area inactive, including keys that already are, and
        /// saves each key with its own Update call. The area comparison runs in memory and is
        /// ordinal and case-sensitive.
        /// </summary>
        private void DeactivateAreaKeys(User user, string area)
        {
            foreach (UserEmbedKey key in _repository.GetForUser(user.Id).Where(k => k.EmbedArea == area))
            {
                key.Active = false;
                _repository.Update(key);
            }
        }

        private UserEmbedKey GenerateKey(User user, string area)
        {
            // The GUID is stored without hyphens, so its 36 characters become 32 hex digits;
            // GetFromGuid must receive that form. CreateDate uses local server time.
            UserEmbedKey key = new UserEmbedKey()
            {
                Active = true,
                CreateDate = DateTime.Now,
                EmbedArea = area,
                EmbedGuid = Guid.NewGuid().ToString().Replace("-", string.Empty),
                HitCount = 0,
                UserId = user.Id
            };

            if (_repository.Add(key))
                return key;

            // Raised with no inner exception when Add reports false.
            throw new GalnorasCoreException("Can't generate user embed key", null);
        }

        private bool AddHitToKey(UserEmbedKey key)
        {
            // Incremented on the loaded entity, so the key handed back to the caller already shows
            // the new count.
            key.HitCount++;
            return _repository.Update(key);
        }

        /// <summary>
        /// Adds new user embed key record
        /// </summary>
        /// <param name="key">
        /// User embed key record to add
        /// </param>
        /// <returns>
        /// Returns <b>true</b> if new key was successfully added
        /// </returns>
        public bool Add(UserEmbedKey key)
        {
            return _repository.Add(key);
        }

        /// <summary>
        /// Gets user embed key record by GUID
        /// </summary>
        /// <param name="guid">
        /// GUID string representation
        /// </param>
        /// <returns>
        /// User embed key record for specified user
        /// </returns>
        public UserEmbedKey GetFromGuid(string guid, bool updateCounter)
        {
            // Keys are returned whether they are active or not.
            UserEmbedKey key = _repository.GetFromGuid(guid);

            if (key != null)
            {
                if (updateCounter)
                {
                    AddHitToKey(key);
                }
            }

            return key;
        }

        /// <summary>
        /// Updates user embed key record
        /// </summary>
        /// <param name="key">
        /// User embed key record to update
        /// </param>
        /// <returns>
        /// Returns true if key was successfully updated
        /// </returns>
        public bool Update(UserEmbedKey key)
        {
            return _repository.Update(key);
        }

        public UserEmbedKey ActiveKeyForUser(User user, string area)
        {
            Throw.IfNull(user, "user");

            // When several keys in the area are active, the first in the repository's order is
            // used.
            UserEmbedKey key = _repository.GetForUser(user.Id)
                .Where(k => k.Active && k.EmbedArea == area).FirstOrDefault();

            // If no key is active, a new one is created and saved, so this lookup can write.
            if (key == null)
            {
                return this.GenerateKey(user, area);
            }
            else
            {
                return key;
            }
        }

        public UserEmbedKey GenerateKeyForUser(User user, string area)
        {
            // Deactivation must come first. Generating first would deactivate the new key too and
            // leave the area with no active key.
            this.DeactivateAreaKeys(user, area);
            return this.GenerateKey(user, area);
        }
    }
}
