namespace Galnoras.Core
{
    using System.Data;
    using System.Linq;

    using Galnoras.Core.Exceptions;
    using Galnoras.Data;

    /// <summary>
    /// The signups per day repository.
    /// </summary>
    public class SignupsPerDayRepository : EntitiesRepository<SignupsPerDay>, ISignupsPerDayRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignupsPerDayRepository"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        public SignupsPerDayRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// The get num of signups per day.
        /// </summary>
        /// <returns>
        /// The returns the array of <see cref="SignupsPerDay"/>.
        /// </returns>
        public SignupsPerDay[] GetSignupsPerDay()
        {
            // The whole set is read with no filter, so its size grows with the number of stored
            // days.
            try
            {
                // Order follows what the store returns, since no ordering is applied.
                return _objectSet.ToArray();
            }
            catch (DataException exc)
            {
                throw new GalnorasCoreException("Failed to get num of signups", exc);
            }
        }
    }
}
