using System.Data;
using System.Linq;
using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    ///<see cref="ICityRepository"/>
    /// </summary>
    public class CityRepository : EntitiesRepository<City>, ICityRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CityRepository"/> class.
        /// </summary>
        /// <param name="context">
        /// The SaaSpose DB context.
        /// </param>
        public CityRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// Gets the city.
        /// </summary>
        /// <param name="stateId">
        /// The parent state id.
        /// </param>
        /// <param name="name">
        /// The city name.
        /// </param>
        /// <returns>
        /// The <see cref="City"/> instance
        /// </returns>
        public City GetCity(decimal stateId, string name)
        {
            try
            {
                // Both the parent state and the name must match, and the string equality is
                // evaluated by the database. The result is null when nothing matches, or the first
                // of several matches with no ordering.
                return _objectSet.Where(x => x.StateId == stateId && x.Name == name).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(Strings.BilingGetCityErrorMessage, ex);
            }
        }
    }
}
