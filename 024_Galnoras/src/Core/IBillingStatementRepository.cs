/*
 * Repository contract for BillingStatement that adds one parameterless call returning an array of
 * BillingStatement.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IBillingStatementRepository : IRepository<BillingStatement>
    {

        [GenerateKey("BillingStatements", "GetBillingStatements", true)]
        Galnoras.Data.BillingStatement[] GetBillingStatements();

    }
}
