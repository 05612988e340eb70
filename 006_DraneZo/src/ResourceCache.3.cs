/*
 * Holder of one non-generic Hashtable, so both its keys and its values are untyped objects.
 */
using System.Collections;

internal sealed class ResourceCache
{
    public Hashtable Entries;
}
