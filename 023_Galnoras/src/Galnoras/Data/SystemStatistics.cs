/*
 * Pairs a metric name with an optional integer value as one row.
 */
namespace Galnoras.Data
{
    public class SystemStatistics
    {
        public string Metric { get; set; }
        public int? Value { get; set; }
    }
}
