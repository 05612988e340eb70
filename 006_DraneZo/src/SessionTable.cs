/// <summary>
/// Sealed holder of one public, non-generic Hashtable, so keys and values are untyped objects.
/// </summary>
internal sealed class SessionTable {
    public System.Collections.Hashtable Table;
}
