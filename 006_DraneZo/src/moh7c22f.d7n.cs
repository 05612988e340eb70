/// <summary>
/// Holds a filter and a handler, and starts disabled and hidden. Evaluate wraps the filter on both
/// sides with one delimiter string and, if that text occurs in the stored pattern, records the
/// filter as MatchedFilter.
/// </summary>
internal sealed class PathMatchedItem : ResourceBase
{
    private string pattern = StringTable5.Lookup(-844684835);

    public PathMatchedItem(string filter, ActionBase3 handler)
    {
        base.Filter = filter;
        base.Handler = handler;
        base.Category = StringTable5.Lookup(-844729282);
        base.Enabled = false;
        base.Visible = false;
    }

    public override void ApplyContext(ActionBase3 input)
    {
    }

    public override void Evaluate()
    {
        if (StreamCopier.ContainsText(pattern, StringTable5.Lookup(-844753871) + base.Filter + StringTable5.Lookup(-844753871), true))
        {
            base.MatchedFilter = base.Filter;
        }
    }
}
