/// <summary>
/// Forwards every IContainer member to the object returned by ftrd(), cast to IContainer, so the
/// lookup, match, result, option and filter behaviour all come from that object. The one- and
/// two-argument Find overloads fill any missing flag with true before forwarding.
/// </summary>
internal class ForwardingResolver : ContentItem2, IContainer, ILayer, System.IDisposable
{
    public IContainer Find(ynm.ynp key)
    {
        return this.Find(key, true, true);
    }

    public IContainer Find(ynm.ynp key, bool first)
    {
        return this.Find(key, first, true);
    }

    public IContainer Find(ynm.ynp key, bool first, bool second)
    {
        return ((IContainer)this.ftrd()).Find(key, first, second);
    }

    public System.Collections.Generic.IEnumerable<ILayer> GetMatches()
    {
        return ((IContainer)this.ftrd()).GetMatches();
    }

    public IRenderState GetResult()
    {
        return ((IContainer)this.ftrd()).GetResult();
    }

    public void SetOptions(bool first, bool second)
    {
        ((IContainer)this.ftrd()).SetOptions(first, second);
    }

    public void SetFilter(guf filter)
    {
        ((IContainer)this.ftrd()).SetFilter(filter);
    }
}
