/// <summary>
/// Sealed wrapper exposing one untyped, non-generic Hashtable through a public field.
/// </summary>
internal sealed class CacheEntryHolder
{
    public System.Collections.Hashtable Table;
}
