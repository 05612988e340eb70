/*
 * Repository for State records, adding lookup by country id and state name.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IStateRepository : IRepository<State>
    {
        State GetState(decimal countryId, string name);
    }
}
