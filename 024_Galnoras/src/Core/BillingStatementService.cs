using System.ComponentModel.DataAnnotations;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Implements <see cref="IBillingStatementService"/> interface
    /// </summary>
    public class BillingStatementService : ServiceBase<IBillingStatementRepository>, IBillingStatementService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BillingStatementService"/> class.
        /// </summary>
        /// <param name="repository">
        /// The repository.
        /// </param>
        public BillingStatementService(IBillingStatementRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Gets the billing statements.
        /// </summary>
        /// <returns>
        /// The Array
        /// </returns>
        public BillingStatement[] GetBillingStatements()
        {
            // The repository's array is passed through unchanged. Database errors arrive as
            // GalnorasCoreException.
            return _repository.GetBillingStatements();
        }
    }
}
