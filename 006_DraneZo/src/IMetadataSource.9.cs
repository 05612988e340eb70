/*
 * Single parameterless Resolve call that returns a ysv value.
 */
using System.Linq.Expressions;

internal interface IMetadataSource
{
    ysv Resolve();
}
