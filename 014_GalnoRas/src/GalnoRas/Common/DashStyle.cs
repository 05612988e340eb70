/*
 * Byte codes for strikeout dash patterns, numbered 0 to 10; Solid is zero and so is the default.
 */
namespace Galnoras.Common
{
#region DashStyle

    /// <summary>
    /// Dash style for strikeout
    /// </summary>
    internal enum DashStyle : byte
    {
        Solid = 0,
        Dash = 1,
        Dot = 2,
        DashDot = 3,
        DashDotDot = 4,
        DotSpace = 5,
        DashSpace = 6,
        DashDash = 7,
        DashSpaceDot = 8,
        DashDashDot = 9,
        DashDashDotDot = 10
    }

#endregion
}
