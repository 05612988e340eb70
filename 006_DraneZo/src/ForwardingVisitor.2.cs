/*
 * Turns visitor callbacks into writes on a ReportBuilder4 sink. WriteBand emits a tagged band
 * together with its marker contents. SetMember and ResolveMember expose the sink and several named
 * properties by numeric member id, and pass every other id to the base class.
 */
using System;

internal sealed class ForwardingVisitor : ObjectProxyBase
{
    public ReportBuilder4 Sink;

    public ForwardingVisitor(ReportBuilder4 a) : base(default(BaseArgs))
    {
        // The base is initialized before the sink is set, and the static helper keeps that order.
        AttachSink(this, a);
    }

    protected static void AttachSink(ForwardingVisitor v, ReportBuilder4 a)
    {
        ObjectProxyBase.Initialize(v);
        v.Sink = a;
    }

    public override void ForwardValue(object a, ElementList3<object> b)
    {
        Sink.WriteEntry(a);
    }

    public override void ForwardWidths(LayoutSegment a)
    {
        if (a.Points.Count > 0)
        {
            for (int i = 0; i < a.Points.Count; i++)
            {
                // Each height is rounded up, so 12.1 becomes 13 and 12.0 stays 12. Each point is
                // cast to BoundingBox5.
                Sink.WriteScale((int)Math.Ceiling(((BoundingBox5)a.Points[i]).Height));
            }
        }
    }

    public override void ForwardCount(BlockNode a)
    {
        this.Sink.BeginSection();
    }

    public override void ForwardChange(ChangeEvent a)
    {
        // Events already marked handled are skipped.
        if (!a.IsHandled)
        {
            this.Sink.WriteChange(a);
        }
    }

    public override void ForwardRun(PriceBand a, object b, bool c)
    {
        // A band without content writes nothing. Otherwise the steps run in this order: visit the
        // binding; when c is true, write the binding's first run; write this band; then start a
        // new block at the binding's offset.
        if (a.Content != null)
        {
            VisitBinding(a.GetBinding());
            if (c)
            {
                WriteBand((PriceBand)a.GetBinding().GetRuns()[0], b);
            }

            WriteBand(a, b);
            ForwardEntry(a.GetBinding());
        }
    }

    public override void WriteBand(PriceBand a, object b)
    {
        Sink.WriteOpenTag(a.Position, a.GetLevel());

        // Contents are written only when Waves is set, but the loop walks Markers. Flagged bands
        // write names only; other bands write all members with the lock state and b.
        if (a.Waves != null)
        {
            for (int i = 0; i < a.Markers.Count; i++)
            {
                ExtentGroup obj = (ExtentGroup)a.Markers[i];
                for (int l = 0; l < obj.Children.Count; l++)
                {
                    Block e1 = (Block)obj.Children[l];
                    if (a.IsFlagged())
                    {
                        Sink.WriteFlaggedNames(e1.Content);
                    }
                    else
                    {
                        Sink.WriteAllMembers(e1.Content, a.GetIsLocked(), b);
                    }
                }
            }
        }

        Sink.WriteCloseTag();
    }

    public override void ForwardEntry(BindingInfo a)
    {
        this.Sink.StartNewBlock(a.GetOffset());
    }

    public override object SetMember(string a, int b, object c, bool d)
    {
        switch (b)
        {
            // Id 427265337 is the sink itself. Setting it replaces Sink, and resolving it returns
            // the sink rather than an accessor.
            case 427265337:
                {
                    Sink = (ReportBuilder4)c;
                    return c;
                }
        }

        return base.SetMember(a, b, c, d);
    }

    public override object ResolveMember(string a, int b, bool c, bool d, bool e)
    {
        // The other known ids resolve to a PropertyAccessor bound to this visitor, with a
        // looked-up name and the same id.
        switch (b)
        {
            case 864405661:
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-843722500), 864405661);
                }

            case 424326544:
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-843722368), 424326544);
                }

            case 427265337:
                {
                    return Sink;
                }

            case 700686408:
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-843722372), 700686408);
                }

            case 1398426177:
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-843722385), 1398426177);
                }

            case 913112196:
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-843722738), 913112196);
                }

            case 1504697027:
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-843722410), 1504697027);
                }

            case 1954212302:
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-843722266), 1954212302);
                }
        }

        return base.ResolveMember(a, b, c, d, e);
    }

    public override void ListNames(ElementList3<string> a)
    {
        // One extra name is listed ahead of the base class names.
        a.Add(StringTable5.Lookup(-844737519));
        base.ListNames(a);
    }
}
