/*
 * Repository contract for City that adds a lookup by decimal state id and city name.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ICityRepository : IRepository<City>
    {

        [GenerateKey("Cities", "GetCity_{0}_{1}")]
        Galnoras.Data.City GetCity(decimal stateId, string name);

    }
}
