using System.Collections;

/// <summary>
/// Wraps a single non-generic Hashtable that holds arbitrary keyed properties.
/// </summary>
internal sealed class PropertyBag
{
    public Hashtable Table;
}
