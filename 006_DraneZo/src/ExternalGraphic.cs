/// <summary>
/// Holds the formatting properties of an external graphic element. ReadIdentity reads them once
/// from the parse context, and plain getters expose them. A null or empty source is reported as a
/// missing attribute, but reading continues, so the stored source may still be null or empty.
/// RegisterIdentity adds the element to the document root's graphics and Detach removes it; later
/// property values are handed to ApplyProperty.
/// </summary>
internal sealed class ExternalGraphic : NumberingBase, IGraphicElement
{
    BoundsTracker3 mFlowAssignment;
    BlockValue mTableHeader;
    BlockValue mTitle;
    int mDisplayAlign;
    BlockValue mHeight;
    BoundsTracker3 mIpd;
    int mOverflow;
    int mScaling;
    string mSource;
    int mTextAlign;
    BlockValue mWidth;

    public override void ReadIdentity(ParseContext root)
    {
        // The base read runs first, so inherited properties are in place before this element's own
        // values are read.
        base.ReadIdentity(root);
        mFlowAssignment = root.GetProperty(PropertyId.FO_FLOW_ASSIGNMENT).GetBoundsValue();
        mTableHeader = root.GetProperty(PropertyId.FO_TABLE_HEADER).GetBlockValue();
        mTitle = root.GetProperty(PropertyId.FO_TITLE).GetBlockValue();
        mDisplayAlign = root.GetProperty(PropertyId.PR_DISPLAY_ALIGN).GetEnumValue();
        mHeight = root.GetProperty(PropertyId.PR_HEIGHT).GetBlockValue();
        mIpd = root.GetProperty(PropertyId.PR_INLINE_PROGRESSION_DIMENSION).GetBoundsValue();
        mOverflow = root.GetProperty(PropertyId.PR_OVERFLOW).GetEnumValue();
        mScaling = root.GetProperty(PropertyId.PR_SCALING).GetEnumValue();
        mTextAlign = root.GetProperty(PropertyId.PR_TEXT_ALIGN).GetEnumValue();
        mWidth = root.GetProperty(PropertyId.PR_WIDTH).GetBlockValue();
        mSource = root.GetProperty(PropertyId.PR_SRC).GetStringValue();
        if (mSource == null || mSource.Length == 0)
            ReportMissingAttribute(StringDecoder2.GetString(1580717636));
    }

    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        // Registration with the document root happens after base registration. Detach undoes it in
        // reverse order: first the graphic is removed, then the base detach runs.
        GetDocumentRoot().AddGraphic(this);
    }

    internal override void Detach()
    {
        GetDocumentRoot().RemoveGraphic(this);
        base.Detach();
    }

    internal override void ApplyPropertyValue(IViewportInfo viewport, string name, string value)
    {
        ApplyProperty(viewport, name, value);
    }

    public string GetSource()
    {
        return mSource;
    }

    public BoundsTracker3 InlineProgressionDimension()
    {
        return mIpd;
    }

    public BoundsTracker3 FlowAssignment()
    {
        return mFlowAssignment;
    }

    public BlockValue Height()
    {
        return mHeight;
    }

    public BlockValue Width()
    {
        return mWidth;
    }

    public BlockValue TableHeader()
    {
        return mTableHeader;
    }

    public BlockValue Title()
    {
        return mTitle;
    }

    public int Scaling()
    {
        return mScaling;
    }

    public int Overflow()
    {
        return mOverflow;
    }

    public int DisplayAlign()
    {
        return mDisplayAlign;
    }

    public int TextAlign()
    {
        return mTextAlign;
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1579568477);
    }

    public override string GetAltName()
    {
        return StringDecoder2.GetString(1579517029);
    }

    public override string GetElementName()
    {
        return StringDecoder2.GetString(1579542402);
    }
}
