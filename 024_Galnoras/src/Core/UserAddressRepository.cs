using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// User address repository
    /// </summary>
    public class UserAddressRepository : EntitiesRepository<UserAddress>, IUserAddressRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserAddressRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public UserAddressRepository(ISazaldeTorb context)
            : base(context)
        {
        }
    }
}
