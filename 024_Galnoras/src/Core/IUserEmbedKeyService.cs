/*
 * Declares adding, updating and guid lookup of UserEmbedKey records, and getting the active key or
 * generating a key for a user and an area string.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IUserEmbedKeyService
    {
        bool Add(UserEmbedKey key);

        bool Update(UserEmbedKey key);

        UserEmbedKey GetFromGuid(string guid, bool updateCounter);

        UserEmbedKey ActiveKeyForUser(User user, string area);

        UserEmbedKey GenerateKeyForUser(User user, string area);
    }
}
