/*
 * Reads a block's layout settings once from a ParseContext, records whether a ".WIDE" child
 * arrived, and exposes the stored values through plain getters. The listener receives StartBlock
 * when the identity is registered and EndBlock when the node completes. ReadIdentity must run
 * before the getters, or they return only field defaults.
 */
using System;

internal sealed class BlockLayoutRenderer : TreeNodeBase, IDimensions, IFrameSource
{
    private StringPair3 frame;
    private StyleSpec area;
    private DocumentMetadata metrics;
    private int rows;
    private int columns;
    private Node6 keepTogether;
    private Node6 keepWithNext;
    private Node6 keepWithPrevious;
    private BlockValue widowContentLimit;
    private BlockValue orphanContentLimit;
    /// <summary>
    /// Set only by a ".WIDE" child in the ".NODE" namespace and never cleared. Both Complete and
    /// the ".NAME" check read it.
    /// </summary>
    private bool wide;

    /// <summary>
    /// Calls the base first, then fills every field from settings. The keep properties are stored
    /// as Clone() results, and the two content limits as converted BlockValue objects.
    /// </summary>
    public override void ReadIdentity(ParseContext settings)
    {
        base.ReadIdentity(settings);
        frame = StringPair3.Create(settings);
        area = settings.GetArea();
        metrics = settings.GetMetrics();
        rows = settings.GetProperty(PropertyId.FO_REGION_BODY).GetInteger();
        columns = settings.GetProperty(PropertyId.FO_REGION_END).GetInteger();
        keepTogether = settings.GetProperty(PropertyId.PR_KEEP_TOGETHER).Clone();
        keepWithNext = settings.GetProperty(PropertyId.PR_KEEP_WITH_NEXT).Clone();
        keepWithPrevious = settings.GetProperty(PropertyId.PR_KEEP_WITH_PREVIOUS).Clone();
        widowContentLimit = settings.GetProperty(PropertyId.PR_X_WIDOW_CONTENT_LIMIT).ToBlockValue();
        orphanContentLimit = settings.GetProperty(PropertyId.PR_X_ORPHAN_CONTENT_LIMIT).ToBlockValue();
    }

    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        GetListener().StartBlock(this);
    }

    internal override void Complete()
    {
        // The missing-content report runs before EndBlock, so a block without ".WIDE" is reported
        // and still closed.
        if (!wide)
        {
            ReportMissingContent(".BODY");
        }
        GetListener().EndBlock(this);
    }

    internal override void HandleProperty(IViewportInfo tokenizer, string nameSpace, string key)
    {
        if (".NODE".Equals(nameSpace))
        {
            if (key.Equals(".NAME"))
            {
                // Only a ".NAME" that comes after ".WIDE" is reported. A ".NAME" that arrives
                // first passes silently, so the order of the children decides the outcome.
                if (wide)
                {
                    ReportTooMany(tokenizer, ".int", ".BODY");
                }
            }
            else if (key.Equals(".WIDE"))
            {
                wide = true;
            }
            else
            {
                ReportInvalidChild(tokenizer, nameSpace, key);
            }
        }
    }

    public StringPair3 GetFrame()
    {
        return this.frame;
    }

    public DocumentMetadata Metrics()
    {
        return this.metrics;
    }

    public StyleSpec Area()
    {
        return this.area;
    }

    public int GetRows()
    {
        return this.rows;
    }

    public int GetColumns()
    {
        return this.columns;
    }

    public Node6 KeepWithNext()
    {
        return this.keepWithNext;
    }

    public Node6 KeepWithPrevious()
    {
        return this.keepWithPrevious;
    }

    public Node6 KeepTogether()
    {
        return this.keepTogether;
    }

    public BlockValue WidowContentLimit()
    {
        return this.widowContentLimit;
    }

    public BlockValue OrphanContentLimit()
    {
        return this.orphanContentLimit;
    }

    public override string GetName()
    {
        return ".BODY";
    }

    public override int TypeCode()
    {
        return 40;
    }
}
