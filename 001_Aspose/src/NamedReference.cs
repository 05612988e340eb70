/// <summary>
/// Pairs a base named item with a point re-expressed through the domain's atja step against the
/// item's own data. Two instances are equal when their points match and the base check holds; the
/// hash XORs both parts.
/// </summary>
sealed class NamedReference: NamedItemBase
{
    private readonly IPoint point;
    /// <summary>
    /// Uses a fixed default name.
    /// </summary>
    public NamedReference(IPoint c, EcDomain2 e): this(StringTable.xjd(-301454110), c, e)
    {
    }
    public NamedReference(string c, IPoint e, EcDomain2 g): base(c, false, g)
    {
        point = EcDomain2.atja(bhky().atja(), e);
    }
    public NamedReference(string c, IPoint e, ObjectIdentifier g): base(c, false, g)
    {
        point = EcDomain2.atja(bhky().atja(), e);
    }
    public IPoint GetReference()
    {
        return point;
    }
    public override bool Equals(object c)
    {
        NamedReference e = c as NamedReference;
        return e != null && MatchesReference(e);
    }
    protected bool MatchesReference(NamedReference c)
    {
        return point.accu(c.point) && bhkx(c);
    }
    public override int GetHashCode()
    {
        return point.GetHashCode() ^ base.GetHashCode();
    }
}
