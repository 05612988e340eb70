/*
 * Sealed wrapper around a single untyped Hashtable, which is null until assigned and needs casts
 * on read.
 */
using System.Collections;

internal sealed class PropertyBag
{
    public Hashtable Entries;
}
