/*
 * Repository for OnTrialUser records with a parameterless Get that returns them as an array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IOnTrialUserRepository : IRepository<OnTrialUser>
    {
        OnTrialUser[] Get();
    }
}
