/*
 * Read-only indexed list that is covariant in its element type and enumerates through the
 * non-generic IEnumerable.
 */
using System.Collections;

internal interface IPageList<out T0> : IEnumerable
{
    int Count { get; }

    T0 this[int p0] { get; }
}
