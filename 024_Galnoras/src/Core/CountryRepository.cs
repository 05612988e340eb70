using System.Data;
using System.Linq;
using Galnoras.Auxiliary;
using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Provides data access methods to perform CRUD operation with storage.
    /// </summary>
    public class CountryRepository : EntitiesRepository<Country>, ICountryRepository
    {
        /// <summary>
        /// Initializes a new instance of CountryRepository
        /// </summary>
        /// <param name="context">Database context</param>
        public CountryRepository(ISazaldeTorb context) : base(context)
        {
        }

        /// <summary>
        /// Returns country by name
        /// </summary>
        /// <param name="name">Country name</param>
        /// <returns>Country object</returns>
        public Country GetCountry(string name)
        {
            try
            {
                // FirstOrDefault runs the query inside the try, so database failures are caught
                // below. When no country has the name, the result is null rather than an
                // exception.
                return _objectSet.Where(x => x.Name == name).FirstOrDefault();
            }
            catch (DataException exception)
            {
                // Only DataException is wrapped. Other exceptions pass through unchanged.
                throw new GalnorasCoreException(Resources.DataError, exception);
            }
        }
    }
}
