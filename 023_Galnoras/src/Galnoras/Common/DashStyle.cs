/*
 * Byte-backed dash patterns numbered from Solid 0 to DashDashDotDot 10.
 */
namespace Galnoras.Common
{
    public enum DashStyle : byte
    {
        Solid,

        Dash,

        Dot,

        DashDot,

        DashDotDot,

        DotSpace,

        DashSpace,

        DashDash,

        DashSpaceDot,

        DashDashDot,

        DashDashDotDot
    }
}
