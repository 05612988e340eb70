/*
 * Single Compute call that maps an fxe source to a ctu result.
 */
using System.Linq.Expressions;

internal interface ILayoutProvider
{
    ctu Compute( fxe source );
}
