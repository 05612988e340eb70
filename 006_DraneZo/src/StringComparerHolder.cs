/*
 * Subclasses a string intern pool and holds a static string equality comparer.
 */
using System.Collections.Generic;

internal sealed class StringComparerHolder : InternPool<string>
{
    private static readonly IEqualityComparer<string> comparer = new EquatableComparer<string>();
}
