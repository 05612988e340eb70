/*
 * Wraps a non-generic Hashtable of properties in a sealed class.
 */
using System.Collections;

internal sealed class PropertyBag
{
    public Hashtable Properties;
}
