/*
 * Each overload wraps its source in a new KeyedEntries, so an Asn1Vector, a ConnectorPair
 * collection or a Chain can be used the same way.
 */
using System.Collections.Generic;

#nullable enable
internal static class RendererExtensions
{
    public static KeyedEntries AsRenderer(this Asn1Vector source)
    {
        return new KeyedEntries(source);
    }

    public static KeyedEntries AsRenderer(this IReadOnlyCollection<ConnectorPair> source)
    {
        return new KeyedEntries(source);
    }

    public static KeyedEntries AsRenderer(this Chain source)
    {
        return new KeyedEntries(source);
    }
}
