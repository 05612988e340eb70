using System;
using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// System statistics service
    /// </summary>
    public class SystemStatisticsService : ServiceBase<ISystemStatisticsRepository>, ISystemStatisticsService
    {
        /// <summary>
        /// Statistics are read-only here. Add, remove, update and get by id always throw
        /// NotSupportedException.
        /// </summary>
        public SystemStatisticsService(ISystemStatisticsRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Adds a new SystemStatisticsItem.
        /// </summary>
        /// <param name="item">The item to create.</param>
        public bool AddSystemStatistics(SystemStatistics item)
        {
            throw new NotSupportedException(); 
        }

        /// <summary>
        /// Removes a SystemStatisticsItem.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        public bool RemoveSystemStatistics(SystemStatistics item)
        {
            throw new NotSupportedException(); 
        }

        /// <summary>
        /// Updates an item.
        /// </summary>
        /// <param name="item">The item to update.</param>
        public bool UpdateSystemStatistics(SystemStatistics item)
        {
            throw new NotSupportedException(); 
        }

        /// <summary>
        /// Returns the SystemStatisticsItem given its id.
        /// </summary>
        /// <param name="id">The item identifier.</param>
        public SystemStatistics GetSystemStatistics(decimal id)
        {
            // Use the parameterless overload to read records; there is no lookup by id.
            throw new NotSupportedException(); 
        }

        /// <summary>
        /// Gets all statistics records.
        /// </summary>
        public SystemStatistics[] GetSystemStatistics()
        {
            // Returns every record the repository holds.
            return _repository.Get();
        }
    }
}
