/*
 * Repository for UserEmail records: a user's primary address by user id, lookup by address, and
 * listings by User object or by decimal user id.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IUserEmailRepository : IRepository<UserEmail>
    {
        UserEmail GetPrimaryUserEmail(long userId);

        UserEmail GetUserEmail(string email);

        UserEmail[] GetUserEmailsByUser(User usr);

        UserEmail[] GetUserEmailsByUser(decimal usrId);
    }
}
