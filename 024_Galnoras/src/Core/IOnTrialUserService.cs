/*
 * Declares add, remove and update of OnTrialUser records, each returning a bool, and lookup by
 * decimal id or as a full array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IOnTrialUserService
    {
        bool AddOnTrialUser(OnTrialUser item);

        bool RemoveOnTrialUser(OnTrialUser item);

        bool UpdateOnTrialUser(OnTrialUser item);


        OnTrialUser GetOnTrialUser(decimal id);

        OnTrialUser[] GetOnTrialUsers();
    }
}
