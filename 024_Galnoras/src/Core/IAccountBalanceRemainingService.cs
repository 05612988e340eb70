/*
 * Service contract for AccountBalanceRemaining records. Add, remove and update each report success
 * as a bool, and two lookups fetch one record, either by decimal id or by user GUID. Every member
 * carries a Log attribute with true as its second argument.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAccountBalanceRemainingService
    {

        /// <summary>
        /// Only adding carries CapacityCheck on "balance_remaining". Update names that same string
        /// in its ChangesMade attribute, while remove gives ChangesMade the type alone.
        /// </summary>
        [CapacityCheck("balance_remaining", typeof(AccountBalanceRemaining))]
        [Log(LogExceptionType.CheckCapacityExceptionType, true)]
        bool AddAccountBalanceRemaining(Galnoras.Data.AccountBalanceRemaining item);

        [ChangesMade(typeof(AccountBalanceRemaining))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAccountBalanceRemaining(Galnoras.Data.AccountBalanceRemaining item);

        [ChangesMade(typeof(AccountBalanceRemaining), "balance_remaining")]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateAccountBalanceRemaining(Galnoras.Data.AccountBalanceRemaining item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AccountBalanceRemaining GetAccountBalanceRemaining(decimal id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AccountBalanceRemaining GetUserBalanceRemainings(string userGuid);
    }
}
