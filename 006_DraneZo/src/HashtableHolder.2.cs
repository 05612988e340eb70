/*
 * Wraps one non-generic Hashtable field whose keys and values are untyped objects.
 */
using System.Collections;

internal sealed class HashtableHolder
{
    public Hashtable Table;
}
