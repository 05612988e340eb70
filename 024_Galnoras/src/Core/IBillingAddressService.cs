/*
 * Service contract for BillingAddress: add, remove and update returning bool, plus a lookup by
 * decimal id and one by long user id. All five members carry Log.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IBillingAddressService
    {

        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddBillingAddress(Galnoras.Data.BillingAddress item);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveBillingAddress(Galnoras.Data.BillingAddress item);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateBillingAddress(Galnoras.Data.BillingAddress item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.BillingAddress GetBillingAddress(decimal id);

        /// <summary>
        /// Takes the same long user id as the repository lookup of the same name.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.BillingAddress GetUserBillingAddress(long userId);
    }
}
