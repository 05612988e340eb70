/*
 * Groups monthly statistics by year in a dictionary of YearlyStatistics, indexed by month.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Statistics breakdown
    /// </summary>
    [DataContract(Name = "breakdown")]
    public class StatisticsBreakdown : Dictionary<int, YearlyStatistics>
    {
        /// <summary>
        /// Add
        /// </summary>
        /// <param name="year">Year</param>
        /// <param name="month">Month</param>
        /// <param name="stats">Monthly statistics</param>
        public void Add(int year, int month, MonthlyStatistics stats)
        {
            // The year's entry is created only once, so later months for that year are added to
            // the same object instead of replacing it.
            if (!ContainsKey(year))
            {
                this[year] = new YearlyStatistics(year);
            }

            this[year][month] = stats;
        }
    }
}
