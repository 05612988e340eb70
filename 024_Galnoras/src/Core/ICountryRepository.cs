/*
 * Repository contract for Country that adds a lookup by country name.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ICountryRepository : IRepository<Country>
    {

        [GenerateKey("Countries", "GetCountry_{0}")]
        Galnoras.Data.Country GetCountry(string name);

    }
}
