/*
 * Declares add, remove and update of MonthlySystemStatistics records, each returning a bool, plus
 * lookup of one by decimal id or of all as an array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IMonthlySystemStatisticsService
    {
        bool AddMonthlySystemStatistics(MonthlySystemStatistics item);

        bool RemoveMonthlySystemStatistics(MonthlySystemStatistics item);

        bool UpdateMonthlySystemStatistics(MonthlySystemStatistics item);


        MonthlySystemStatistics GetMonthlySystemStatistics(decimal id);

        MonthlySystemStatistics[] GetMonthlySystemStatistics();
    }
}
