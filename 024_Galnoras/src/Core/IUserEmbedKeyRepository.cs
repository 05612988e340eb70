/*
 * Repository for UserEmbedKey records, found by guid string or listed per long user id.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IUserEmbedKeyRepository : IRepository<UserEmbedKey>
    {
        UserEmbedKey GetFromGuid(string guid);

        UserEmbedKey[] GetForUser(long userId);
    }
}
