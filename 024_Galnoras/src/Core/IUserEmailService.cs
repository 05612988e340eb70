/*
 * Declares UserEmail maintenance and lookups that mirror IUserEmailRepository, plus get by decimal
 * id and an IsValid check on an address string.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IUserEmailService
    {
        UserEmail GetPrimaryUserEmail(long userId);

        bool AddUserEmail(UserEmail rptJob);

        bool RemoveUserEmail(UserEmail rptJob);

        bool UpdateUserEmail(UserEmail rptJob);


        UserEmail GetUserEmail(decimal id);

        UserEmail GetUserEmail(string email);

        UserEmail[] GetUserEmailsByUser(User usr);

        /// <summary>
        /// Takes the user id as a decimal, unlike the long that GetPrimaryUserEmail takes.
        /// </summary>
        UserEmail[] GetUserEmailsByUser(decimal usrId);

        bool IsValid(string email);

    }
}
