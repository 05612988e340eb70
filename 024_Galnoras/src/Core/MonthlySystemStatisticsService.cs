using System;
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Provides operations with monthly system statistics objects.
    /// </summary>
    public class MonthlySystemStatisticsService : ServiceBase<IMonthlySystemStatisticsRepository>, IMonthlySystemStatisticsService
    {
        /// <summary>
        /// MonthlySystemStatisticsService constructor.
        /// </summary>
        /// <param name="repository"></param>
        public MonthlySystemStatisticsService( IMonthlySystemStatisticsRepository repository ) : base( repository )
        {
            // do nothing
        }

        /// <summary>
        /// Adds new monthly system statistics object.
        /// </summary>
        /// <param name="item">Object to add.</param>
        /// <returns></returns>
        public bool AddMonthlySystemStatistics( MonthlySystemStatistics item )
        {
            // This service is read-only. Add, remove, update and get-by-id always throw
            // NotSupportedException, and only the full list below returns data.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes monthly system statistics object.
        /// </summary>
        /// <param name="item">Object to remove.</param>
        /// <returns></returns>
        public bool RemoveMonthlySystemStatistics( MonthlySystemStatistics item )
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Updates an existing monthly system statistics object.
        /// </summary>
        /// <param name="item">Object to update.</param>
        /// <returns></returns>
        public bool UpdateMonthlySystemStatistics( MonthlySystemStatistics item )
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets MonthlySystemStatistics by id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public MonthlySystemStatistics GetMonthlySystemStatistics( decimal id )
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets system ststistics.
        /// </summary>
        /// <returns></returns>
        public MonthlySystemStatistics[] GetMonthlySystemStatistics()
        {
            // Returns every row. A data failure arrives as GalnorasCoreException from the
            // repository.
            return _repository.Get();
        }
    }
}
