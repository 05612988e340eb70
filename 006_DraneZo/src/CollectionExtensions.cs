/*
 * Copies the items of a gzq or pdx source into a new array.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class CollectionExtensions
{
    public static T[] ToArray<T>(gzq<T> source) => source.bvyj.ToArray();
    public static T[] ToArray<T>(pdx<T> source) => source.dsxc.ToArray();
}
