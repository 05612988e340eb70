/*
 * Single Format call that turns IConvertOptions2 into an aatz result.
 */
using System.Linq.Expressions;

internal interface IFormatter
{
    aatz Format( IConvertOptions2 options );
}
