/*
 * Service contract for AccountBalance: three lookups by balance id, account id or user id, plus
 * update, add and remove returning bool. Every member carries a Log attribute whose exception type
 * matches its operation.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IBalanceService
    {

        /// <summary>
        /// balanceId and accountId are decimal, while the user id below is a long.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AccountBalance GetBalance(decimal balanceId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AccountBalance GetAccountBalance(decimal accountId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AccountBalance GetUserBalance(long userId);



        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateBalance(Galnoras.Data.AccountBalance balance);

        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddBalance(Galnoras.Data.AccountBalance balance);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveBalance(Galnoras.Data.AccountBalance balance);
    }
}
