/*
 * Job priorities from 0 to 5; Lowest and VeryLow share 0, and RealTime and Highest share 5, so
 * each pair compares equal.
 */
namespace Galnoras.Common
{
#region Priority

    /// <summary>
    /// Job process priority
    /// </summary>
    internal enum Priority
    {
        Lowest      = 0,
        VeryLow     = 0,
        Low         = 1,
        Normal      = 2,
        High        = 3,
        VeryHigh    = 4,
        RealTime    = 5,
        Highest     = 5
    }

#endregion
}
