/// <summary>
/// Stores the key lowercased with the invariant culture, plus an ahl mode that defaults to
/// ahl.None. A null key throws when it is lowercased.
/// </summary>
internal sealed class CaseInsensitiveKey : ElementBase2
{
    private string key;

    private ahl mode;

    public CaseInsensitiveKey(string key)
    {
        this.key = key.ToLowerInvariant();
        mode = ahl.None;
    }

    public CaseInsensitiveKey(string key, ahl mode)
    {
        this.key = key.ToLowerInvariant();
        this.mode = mode;
    }
}
