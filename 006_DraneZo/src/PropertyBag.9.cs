/*
 * Wraps one public, non-generic Hashtable of untyped keys and values.
 */
using System.Collections;

internal sealed class PropertyBag
{
    public System.Collections.Hashtable table;
}
