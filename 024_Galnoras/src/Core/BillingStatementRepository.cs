using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Implements <see cref="IBillingStatementRepository"/> interface
    /// </summary>
    public class BillingStatementRepository : EntitiesRepository<BillingStatement>, IBillingStatementRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BillingStatementRepository"/> class.
        /// </summary>
        /// <param name="context">
        /// The SaaSpose DB context.
        /// </param>
        public BillingStatementRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// Gets the billing statements.
        /// </summary>
        /// <returns>
        /// The array of billing statements.
        /// </returns>
        public BillingStatement[] GetBillingStatements()
        {
            try
            {
                // Every statement row is loaded into memory, with no filter or ordering. ToArray
                // runs inside the try so database errors are wrapped. An empty table gives an
                // empty array, not null.
                return this._objectSet.ToArray();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(Strings.BilingGetStatementsErrorMessage, ex);
            }
        }
    }
}
