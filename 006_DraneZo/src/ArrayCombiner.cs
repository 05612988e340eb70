/*
 * Delegate type for functions that merge an array of IVector values into one IVector.
 */
using System.Linq.Expressions;

internal delegate IVector ArrayCombiner(IVector[] vectors);
