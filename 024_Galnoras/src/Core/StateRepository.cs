namespace Galnoras.Core
{
    using System.Data;
    using System.Linq;

    using Galnoras.Core.Exceptions;
    using Galnoras.Data;

    /// <summary>
    /// The state repository.
    /// </summary>
    public class StateRepository : EntitiesRepository<State>, IStateRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateRepository"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        public StateRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// The get state.
        /// </summary>
        /// <param name="countryId">
        /// The country id.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The state.
        /// </returns>
        public State GetState(decimal countryId, string name)
        {
            try
            {
                // The first row matching both country and exact name. Without an ordering, which
                // of several same-named rows comes back is not fixed. Null when none match.
                return _objectSet.Where(item => item.CountryId == countryId && item.Name == name).FirstOrDefault();
            }
            catch (DataException exc)
            {
                throw new GalnorasCoreException("Failed to get a states", exc);
            }
        }
    }
}
