/// <summary>
/// Wraps one WeakEntry reference in a mutable class.
/// </summary>
internal sealed class EntryHolder
{
    public WeakEntry Entry;
}
