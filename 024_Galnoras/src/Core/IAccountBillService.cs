/*
 * Service contract for AccountBill: three writes that return a bool and a lookup by decimal id.
 * Each member is tagged with a Log attribute whose exception type matches its operation.
 */
using Galnoras;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAccountBillService
    {
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddAccountBill(AccountBill item);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAccountBill(AccountBill item);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateAccountBill(AccountBill item);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        AccountBill GetAccountBill(decimal id);
    }
}
