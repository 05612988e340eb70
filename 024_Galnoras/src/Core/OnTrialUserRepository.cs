using System.Data;
using System.Linq;
using Galnoras.Common;
using Galnoras.Data;
using Galnoras.Utils;
using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// Provides operations with onTrial users objects.
    /// </summary>
    public class OnTrialUserRepository : EntitiesRepository<OnTrialUser>, IRepository<OnTrialUser>, IOnTrialUserRepository
    {
        /// <summary>
        /// OnTrialUserRepository constructor.
        /// </summary>
        /// <param name="context">Database context.</param>
        public OnTrialUserRepository( ISazaldeTorb context ) : base( context )
        { }

        /// <summary>
        /// Gets the users on trial.
        /// </summary>
        /// <returns></returns>
        public OnTrialUser[] Get()
        {
            try
            {
                // Loads every on-trial user with no filter or paging.
                return _objectSet.ToArray();
            }
            catch (DataException ex)
            {
                // Only DataException is wrapped. Other exception types propagate unchanged.
                throw new GalnorasCoreException("Failed to get the users on trial.", ex);
            }
        }
    }
}
