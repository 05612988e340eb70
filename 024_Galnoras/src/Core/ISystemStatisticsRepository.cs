/*
 * Repository for SystemStatistics records with a parameterless Get that returns an array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ISystemStatisticsRepository : IRepository<SystemStatistics>
    {
        SystemStatistics[] Get();
    }
}
