using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Implements <see cref="IBillingAddressRepository"/> interface
    /// </summary>
    public class BillingAddressRepository : EntitiesRepository<BillingAddress>, IBillingAddressRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BillingAddressRepository"/> class.
        /// </summary>
        /// <param name="context">
        /// The SaaSpose DB context.
        /// </param>
        public BillingAddressRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// Gets the user billing address.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The <see cref="BillingAddress"/> by user id
        /// </returns>
        public BillingAddress GetUserBillingAddress(long userId)
        {
            try
            {
                // Only one address per user is returned. With several matching rows the pick has
                // no ordering, and with none the result is null. FirstOrDefault executes inside
                // the try so errors are wrapped.
                return _objectSet.Where(x => x.UserId == userId).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(Strings.BillingAddressGettingErrorMessage, ex);
            }
        }
    }
}
