/*
 * Service contract for Account. It offers lookups by decimal account id or by string user id, add,
 * remove and update returning bool, and the list queries that IAccountRepository also declares.
 * Every member carries a Log attribute except the two usage lists.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAccountService
    {

        /// <summary>
        /// Of the two GetAccount overloads, only this decimal one also carries
        /// ShouldBeAuthenticatedByPond.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        [ShouldBeAuthenticatedByPond]
        Galnoras.Data.Account GetAccount(decimal accountId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Account GetAccount(string userId);

        
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddAccount(Galnoras.Data.Account account);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAccount(Galnoras.Data.Account account);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateAccount(Galnoras.Data.Account account);

        Galnoras.Data.Account[] GetUnusedAccounts();
        Galnoras.Data.Account[] GetLastUsedAccounts();

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Account[] GetAccountsByPlanDescription(string type);
        
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Account[] GetFreeActiveAccounts(double days);

    }
}
