/*
 * Declares add, remove, update and id lookup of SystemStatistics records, plus a parameterless
 * read of all of them as an array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ISystemStatisticsService
    {
        bool AddSystemStatistics(SystemStatistics item);

        bool RemoveSystemStatistics(SystemStatistics item);

        bool UpdateSystemStatistics(SystemStatistics item);


        SystemStatistics GetSystemStatistics(decimal id);

        SystemStatistics[] GetSystemStatistics();
    }
}
