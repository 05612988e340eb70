using System.ComponentModel.DataAnnotations;
using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    ///Implements <see cref="IBillingAddressService"/> interface
    /// </summary>
    public class BillingAddressService : ServiceBase<IBillingAddressRepository>, IBillingAddressService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BillingAddressService"/> class.
        /// </summary>
        /// <param name="repository">
        /// The repository.
        /// </param>
        public BillingAddressService(IBillingAddressRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Adds the billing address.
        /// </summary>
        /// <param name="item">
        /// The billing address item.
        /// </param>
        /// <returns>
        /// <c>true</c> if operation success; otherwise <c>false</c>
        /// </returns>
        public bool AddBillingAddress(BillingAddress item)
        {
            // A null item throws before the repository is touched. The same guard precedes Remove
            // and Update below.
            Throw.IfNull(item, Strings.BillingAddressIsNull);
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes the billing address.
        /// </summary>
        /// <param name="item">
        /// The billing address item.
        /// </param>
        /// <returns>
        /// <c>true</c> if operation success; otherwise <c>false</c>
        /// </returns>
        public bool RemoveBillingAddress(BillingAddress item)
        {
            // A null item throws here instead of reaching the repository's Remove.
            Throw.IfNull(item, Strings.BillingAddressIsNull);
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates the billing address.
        /// </summary>
        /// <param name="item">
        /// The billing address item.
        /// </param>
        /// <returns>
        /// <c>true</c> if operation success; otherwise <c>false</c>
        /// </returns>
        public bool UpdateBillingAddress(BillingAddress item)
        {
            // A null item throws here, so Update only ever receives an entity.
            Throw.IfNull(item, Strings.BillingAddressIsNull);
            return _repository.Update(item);
        }

        /// <summary>
        /// Gets the billing address.
        /// </summary>
        /// <param name="id">
        /// The billing address id.
        /// </param>
        /// <returns>
        /// The <see cref="BillingAddress"/> by required id
        /// </returns>
        public BillingAddress GetBillingAddress(decimal id)
        {
            // Ids of zero or below are rejected before any query runs. For example, 0m or -1m
            // throw, while 1m passes. The literal 0m matches the decimal type of the id.
            Throw.IfNotGreater(id, 0m, Strings.GreaterThanErrorMessage);
            return _repository.Get(id);
        }

        /// <summary>
        /// Gets the user billing address.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The <see cref="BillingAddress"/> by user id.
        /// </returns>
        public BillingAddress GetUserBillingAddress(long userId)
        {
            // User ids follow the same rule, compared against a long zero. A valid id that has no
            // address still returns null instead of throwing.
            Throw.IfNotGreater(userId, 0L, Strings.UserIdGreaterThanErrorMessage);
            return _repository.GetUserBillingAddress(userId);
        }
    }
}
