/*
 * Wraps one non-generic Hashtable that callers read and fill directly through the public Table
 * field.
 */
using System.Collections;

internal sealed class AttributeStore
{
    public Hashtable Table;
}
