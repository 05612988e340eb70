/*
 * Declares account lifecycle operations: creating accounts, attaching users and their e-mail
 * addresses, looking users up by id or e-mail, and closing, removing or disabling accounts and
 * users.
 */
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core.Application
{
    public interface IAccountManagementService
    {
        Account GetAccount(decimal accountId);

        Account CreateAccount(string email, string password, string planName = PlanNames.Free);

        /// <summary>
        /// primary defaults to true, so a call that should add a non-primary user must pass false.
        /// </summary>
        User AddAccountUser(Account account, string email, string password, bool primary = true);

        UserEmail AddUserEmail(User user, string email, bool primary);
        
        User GetUser(long id);

        User FindUser(string email);

        bool CloseAccount(Account account);

        bool RemoveAccount(Account account);

        bool RemoveUser(User user);

        bool DisableUser(User user);
    }
}
