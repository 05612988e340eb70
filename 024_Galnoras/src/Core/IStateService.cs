/*
 * Declares add, remove and update of State records and lookup by id or by country id with name.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IStateService
    {
        bool AddState(State item);

        bool RemoveState(State item);

        bool UpdateState(State item);


        State GetState(decimal id);

        State GetState(decimal countryId, string name);
    }
}
