using System;
using System.Linq;
using System.Data;
using System.Data.Objects;
using System.ComponentModel.DataAnnotations;

using Galnoras.Data;

using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// Default <see cref="IUserEmbedKeyRepository"/> implementation
    /// </summary>
    public class UserEmbedKeyRepository : EntitiesRepository<UserEmbedKey>, IUserEmbedKeyRepository
    {
        /// <summary>
        /// Initializes new instance of <see cref="UserEmbedKeyRepository"/> class
        /// with specified <see cref="IWelletraDb"/> implementation
        /// </summary>
        /// <param name="context">
        /// Reference to <see cref="IWelletraDb"/> implementation
        /// </param>
        public UserEmbedKeyRepository(IWelletraDb context)
            : base(context) { }

        /// <summary>
        /// Gets user embed key from GUID
        /// </summary>
        /// <param name="guid">
        /// GUID string
        /// </param>
        /// <returns>
        /// Returns user embed key
        /// </returns>
        public UserEmbedKey GetFromGuid(string guid)
        {
            // An empty string is rejected the same way as null, before any query runs.
            if (string.IsNullOrEmpty(guid))
                throw new ArgumentNullException("No GUID was specified.");

            try
            {
                // The cast is needed because Include is taken from ObjectQuery here; it throws
                // InvalidCastException if UserEmbedKeys is not backed by an ObjectQuery. Include
                // loads the key's User and that user's StoragePreferences in the same query.
                var query = ((ObjectQuery<UserEmbedKey>)_context.UserEmbedKeys
                    .Where(k => k.EmbedGuid == guid))
                    .Include("User.StoragePreferences");

                // Matching is exact, so the GUID must be in the form GenerateKey stores. Returns
                // null when no key matches.
                return query.FirstOrDefault();
            }
            catch (DataException e)
            {
                throw new GalnorasCoreException("Can't get embed key for guid", e);
            }
        }

        /// <summary>
        /// Gets embed keys for user with specified id
        /// </summary>
        /// <param name="userId">
        /// User ID
        /// </param>
        /// <returns>
        /// Returns user embed keys
        /// </returns>
        public UserEmbedKey[] GetForUser(long userId)
        {
            try
            {
                // Returns active and inactive keys from every area; callers do the filtering.
                // Returns an empty array when the user has none.
                var query = ((ObjectQuery<UserEmbedKey>)_context.UserEmbedKeys
                    .Where(k => k.UserId == userId))
                    .Include("User.StoragePreferences");

                return query.ToArray();
            }
            catch (DataException e)
            {
                throw new GalnorasCoreException("Can't get embed keys for user", e);
            }
        }
    }
}
