/*
 * Service contract for charging or refunding a decimal amount against a decimal account id. Only
 * charging carries CapacityCheck on "balance_discount" for AccountBalance.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IBillingService
    {

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        [CapacityCheck("balance_discount", typeof(AccountBalance))]
        bool ChargeAccount(decimal accountId, decimal amount);


        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool RefundAccount(decimal accountId, decimal amount);

        
    }
}
