/*
 * Copies an oac's dmtr sequence or a pvc's ecum sequence into a new array with LINQ ToArray.
 */
using System.Linq;

internal sealed class ArrayConversions
{
    public static T[] CopyToArray<T>(oac<T> source)
    {
        return source.dmtr.ToArray();
    }

    public static T[] CopyToArray<T>(pvc<T> source)
    {
        return source.ecum.ToArray();
    }
}
