using Galnoras.Data;
using System.Data;
using System.Linq;
using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// System statistics repository
    /// </summary>
    public class SystemStatisticsRepository : EntitiesRepository<SystemStatistics>, ISystemStatisticsRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemStatisticsRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public SystemStatisticsRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// Gets all statistics records.
        /// </summary>
        public SystemStatistics[] Get()
        {
            try
            {
                // Loads every statistics record, with no filter or paging.
                return _objectSet.ToArray();
            }
            catch (DataException ex)
            {
                // Database errors surface as GalnorasCoreException with the common database
                // error.
                throw new GalnorasCoreException(ServiceErrorType.CommonDatabase.Sqr(), ex);
            }
        }
    }
}
