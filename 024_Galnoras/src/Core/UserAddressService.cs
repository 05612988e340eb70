using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// User address service
    /// </summary>
    public class UserAddressService : ServiceBase<IUserAddressRepository>, IUserAddressService
    {
        /// <summary>
        /// Checks arguments and then delegates to the repository: null items are rejected, and so
        /// are ids not greater than zero.
        /// </summary>
        public UserAddressService(IUserAddressRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Adds a new user address.
        /// </summary>
        /// <param name="item">The item to create.</param>
        public bool AddUserAddress(UserAddress item)
        {
            Throw.IfNull(item, "item");
            // Returns the repository's result unchanged.
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes a user address.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        public bool RemoveUserAddress(UserAddress item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates an item.
        /// </summary>
        /// <param name="item">The item to update.</param>
        public bool UpdateUserAddress(UserAddress item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// Returns a user address given an item identifier.
        /// </summary>
        /// <param name="id">The item identifier.</param>
        public UserAddress GetUserAddress(decimal id)
        {
            // Ids of 0 or below throw instead of being looked up.
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }
    }
}
