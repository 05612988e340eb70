/// <summary>
/// Resolve sets Value to Key only when the delimiter-wrapped Key occurs in the knownKeys lookup
/// string, and otherwise to DefaultValue; Attach does nothing, and the resolver starts not ready
/// and uncached.
/// </summary>
internal sealed class RelativePathResolver : ResourceBase
{
    private const int DelimiterId = -844753871;

    private string knownKeys = StringTable5.Lookup(-844684835);

    public RelativePathResolver(string key, ActionBase3 owner)
    {
        Key = key;
        Owner = owner;
        IsReady = false;
        DefaultValue = StringTable5.Lookup(-844729282);
        IsCached = false;
    }

    public override void Attach(ActionBase3 action)
    {
    }

    public override void Resolve()
    {
        Value = DefaultValue;
        if (StreamCopier.ContainsText(knownKeys, StringTable5.Lookup(DelimiterId) + Key + StringTable5.Lookup(DelimiterId), true))
        {
            Value = Key;
        }
    }
}
