/// <summary>
/// Proxy that forwards document events into a DocumentModel3 host. Bind asks the host for a new
/// page, keeps the returned SessionReport as Channel and sets its measures. ForwardChange and
/// ForwardEvent write to that Channel, which is set only by Bind or TrySetProperty. ForwardChange
/// skips suppressed changes and tags the others with ActiveCount + 1, where ActiveCount counts the
/// numbered blocks passed to CountFlag. The other Forward methods append straight to the host's
/// Resources. The TryGet and TrySet overrides map fixed ids to ActiveCount, Channel and Host,
/// return property accessors for the other listed ids, and send unknown ids to the base class.
/// </summary>
internal sealed class ProxyEntity : ObjectProxyBase
{
    public DocumentModel3 Host;

    public SessionReport Channel;

    public int ActiveCount;

    public ProxyEntity(DocumentModel3 host) : base(default(BaseArgs))
    {
        ProxyEntity.Initialize(this, host);
    }

    protected static void Initialize(ProxyEntity entity, DocumentModel3 host)
    {
        entity.ActiveCount = 0;
        ObjectProxyBase.InitializeProxy(entity);
        entity.Host = host;
    }

    public override void VisitEmpty(PageCache cache)
    {
    }

    public override void ForwardChange(ChangeEvent change)
    {
        if (change.Suppressed)
        {
            return;
        }

        Channel.AddChange(ActiveCount + 1, change);
    }

    public override void ForwardCount(object value)
    {
        Host.Resources.AppendStep(value);
    }

    public override void ForwardItem(Checks checks)
    {
        Host.Resources.AppendLocal(checks);
    }

    public override void ForwardName(ColorSpec color)
    {
        Host.Resources.AppendName(color.GetName());
    }

    public override void ForwardPair(object value, ElementList3<object> items)
    {
        Host.Resources.AppendVariable(value, items);
    }

    public override void ForwardIndex(object value)
    {
        Host.Resources.AppendSignature(value);
    }

    public override void Bind(LayoutSegment segment)
    {
        Channel = Host.AddPage();
        Channel.SetMeasures(segment.Points);
    }

    public override void CountFlag(BlockNode node)
    {
        if (node != null && node.IsNumbered)
        {
            ActiveCount++;
        }
    }

    public override void ForwardEvent(BindingInfo binding)
    {
        Channel.AddBlock(binding);
    }

    public override double TrySetDouble(string name, int id, double value, bool strict)
    {
        switch (id)
        {
            case 305494722:
                ActiveCount = (int) value;
                return value;
            default:
                return base.TrySetDouble(name, id, value, strict);
        }
    }

    public override object TrySetProperty(string name, int id, object value, bool strict)
    {
        switch (id)
        {
            case 305494722:
                ActiveCount = ValueConverter2.ToInt32(value);
                return value;
            case 2082464415:
                Channel = ((SessionReport) value);
                return value;
            case 454225691:
                Host = ((DocumentModel3) value);
                return value;
            default:
                return base.TrySetProperty(name, id, value, strict);
        }
    }

    public override object TryGetProperty(string name, int id, bool asAccessor, bool strict, bool inherited)
    {
        switch (id)
        {
            case 275176815:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722324), 275176815);
            case 424326544:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722368), 424326544);
            case 533615005:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722139), 533615005);
            case 644708356:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722293), 644708356);
            case 2090445131:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722713), 2090445131);
            case 1398426177:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722385), 1398426177);
            case 700686408:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722372), 700686408);
            case 1954212302:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722266), 1954212302);
            case 1590514682:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722433), 1590514682);
            case 793602689:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722253), 793602689);
            case 2082464415:
                return Channel;
            case 305494722:
                return ActiveCount;
            case 454225691:
                return Host;
            default:
                return base.TryGetProperty(name, id, asAccessor, strict, inherited);
        }
    }

    public override double TryGetDouble(string name, int id, bool asAccessor, bool strict)
    {
        switch (id)
        {
            case 305494722:
                return ActiveCount;
            default:
                return base.TryGetDouble(name, id, asAccessor, strict);
        }
    }

    public override void DescribeProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843718988));
        names.Add(StringTable5.Lookup(-843718848));
        names.Add(StringTable5.Lookup(-844726724));
        base.DescribeProperties(names);
    }
}
