/*
 * Repository contract for Account that adds two usage lists, lookups by user id and by plan
 * description, and a list of free active accounts filtered by a double day count.
 */
using Galnoras;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAccountRepository : IRepository<Account>
    {
        /// <summary>
        /// These two list methods carry no GenerateKey, unlike the three lookups below.
        /// </summary>
        Account[] GetLastUsedAccounts();
        Account[] GetUnusedAccounts();

        [GenerateKey("Accounts", "GetAccountByUserId_{0}", true)]
        Galnoras.Data.Account GetAccountByUserId(string userId);

        [GenerateKey("Accounts", "GetAccountsByPlanDescription_{0}", true)]
        Galnoras.Data.Account[] GetAccountsByPlanDescription(string type);


       [GenerateKey("Accounts", "GetFreeActiveAccounts_{0}", true)]
       Galnoras.Data.Account[] GetFreeActiveAccounts(double days);
    }
}
