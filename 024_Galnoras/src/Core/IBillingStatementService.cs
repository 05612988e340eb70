/*
 * Service contract exposing only a parameterless BillingStatement list, tagged with Log.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IBillingStatementService
    {

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.BillingStatement[] GetBillingStatements();
    }
}
