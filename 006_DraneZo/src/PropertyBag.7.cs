using System.Collections;

/// <summary>
/// Wraps a single public Hashtable of properties and has no other behaviour.
/// </summary>
internal sealed class PropertyBag
{
    public Hashtable Properties;
}
