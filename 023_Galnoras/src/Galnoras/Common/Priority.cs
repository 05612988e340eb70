/*
 * Priorities where Lowest and VeryLow share 0, and Highest equals RealTime at 5.
 */
namespace Galnoras.Common
{
    public enum Priority
    {
        Lowest = 0,

        VeryLow = 0,

        Low,

        Normal,

        High,

        VeryHigh,

        RealTime,

        Highest = 5
    }
}
