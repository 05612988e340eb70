using System.Data;
using System.Linq;
using Galnoras.Common;
using Galnoras.Data;
using Galnoras.Utils;
using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// Provides operations with monthly system statistics objects.
    /// </summary>
    public class MonthlySystemStatisticsRepository : EntitiesRepository<MonthlySystemStatistics>, IRepository<MonthlySystemStatistics>, IMonthlySystemStatisticsRepository
    {
        /// <summary>
        /// MonthlySystemStatisticsRepository constructor.
        /// </summary>
        /// <param name="context">Database context.</param>
        public MonthlySystemStatisticsRepository( ISazaldeTorb context ) : base( context )
        { }

        /// <summary>
        /// Gets system ststistics.
        /// </summary>
        /// <returns></returns>
        public MonthlySystemStatistics[] Get()
        {
            try
            {
                // Loads the whole set with no filter or paging.
                return _objectSet.ToArray();
            }
            catch (DataException ex)
            {
                // Only DataException is wrapped. Other exception types propagate unchanged.
                throw new GalnorasCoreException("Failed to get monthly system statistics.", ex);
            }
        }
    }
}
