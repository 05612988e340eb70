/*
 * Returns an array of segments and an array of dash-pattern entries.
 */
using DraneZo;

internal interface IPatternProvider
{
    rmj[] GetSegments();

    rhf[] GetDashPattern();
}
