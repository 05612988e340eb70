/// <summary>
/// Looks up an entry in a parse context, or in its parent when IsEnabled is set, using the four
/// values from SetRange. IsMatch reports whether such an entry exists, and Filter returns it after
/// the resolver post-processes it. The constructor registers the filter as its resolver's provider,
/// so each filter is bound to one resolver.
/// </summary>
internal class RangeFilter2 {
    protected ResolverNode Resolver;
    protected int MinValue;
    protected int MaxValue;
    protected int LowerBound;
    protected int UpperBound;
    protected bool IsEnabled;
    private bool isActive;

    public RangeFilter2(ResolverNode a) {
        Resolver = a;
        a.SetProvider(this);
    }

    public void SetRange(int a, int b, int c, int d) {
        MinValue = a;
        MaxValue = b;
        LowerBound = c;
        UpperBound = d;
    }

    public void SetEnabled(bool a) {
        IsEnabled = a;
    }

    public void SetActive(bool a) {
        isActive = a;
    }

    public virtual bool IsMatch(ParseContext a) {
        // Only IsMatch checks isActive, which starts false; Filter runs the lookup whether or not
        // the filter is active.
        if (!isActive) {
            return false;
        }

        ParseContext b = ResolveTarget(a);
        if (b != null) {
            int c = b.FindIndex(MinValue, MaxValue, LowerBound, UpperBound);
            if (b.GetEntry(c) != null) {
                return true;
            }
        }

        return false;
    }

    public virtual Value2 Filter(ParseContext a) {
        ParseContext b = ResolveTarget(a);
        // A null target, for example a null parent when IsEnabled is set, gives null instead of a
        // lookup.
        if (b == null) {
            return null;
        }

        int c = b.FindIndex(MinValue, MaxValue, LowerBound, UpperBound);
        // The index comes from the resolved target and is read from that same target, which
        // differs from the original context when IsEnabled picks the parent.
        Value2 d = b.GetValueAt(c);
        if (d != null) {
            TreeNodeBase e = a.GetTreeNode();
            d = Resolver.ApplyResult(d, a, e);
        }

        return d;
    }

    protected ParseContext ResolveTarget(ParseContext a) {
        if (IsEnabled) {
            return a.GetParent();
        }

        return a;
    }
}
