/// <summary>
/// Operator entry with code 169 that collects up to three attributes by name during visiting. Write
/// serializes them in a fixed order before the operator, and applying the entry turns them into
/// text added to the render context.
/// </summary>
internal sealed class TextDataBuffer : AttributeValue2
{
    private Attribute3 textData;
    private Attribute3 xSpacingData;
    private Attribute3 ySpacingData;

    /// <summary>
    /// Does nothing without text data. The spacing arrays are optional and are passed as null when
    /// their attributes were never visited or set.
    /// </summary>
    public override void ApplyEntry(RenderContext2 context)
    {
        if (textData != null)
        {
            int[] codes = GetIntArray(textData);
            char[] chars = new char[codes.Length];
            for (int i = 0; i < codes.Length; i++)
            {
                // Each int code becomes one char directly, so 65 gives 'A'; no encoding table is
                // applied.
                chars[i] = (char)codes[i];
            }
            int[] xSpacing = null;
            if (xSpacingData != null)
            {
                xSpacing = GetIntArray(xSpacingData);
            }
            int[] ySpacing = null;
            if (ySpacingData != null)
            {
                ySpacing = GetIntArray(ySpacingData);
            }
            ((IIndexedCollection)context).AddText(chars, xSpacing, ySpacing, true);
        }
    }

    public override string DisplayName
    {
        get
        {
            return ToHexString(169);
        }
    }

    public override void Write(Emitter4 emitter)
    {
        WriteAttribute(textData, emitter);
        WriteAttribute(xSpacingData, emitter);
        WriteAttribute(ySpacingData, emitter);
        emitter.WriteOperator(169);
    }

    /// <summary>
    /// Each attribute fills at most one slot. A second attribute with the same name replaces the
    /// first, and unmatched names are ignored.
    /// </summary>
    protected internal override void VisitNode(Attribute3 attribute)
    {
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.TextData)
        {
            textData = attribute;
            return;
        }
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.XSpacingData)
        {
            xSpacingData = attribute;
            return;
        }
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.YSpacingData)
        {
            ySpacingData = attribute;
        }
    }

    public Attribute3 GetTextData()
    {
        return textData;
    }

    public void SetTextData(Attribute3 value)
    {
        textData = value;
    }

    public Attribute3 GetXSpacing()
    {
        return xSpacingData;
    }

    public void SetXSpacing(Attribute3 value)
    {
        xSpacingData = value;
    }

    public Attribute3 GetYSpacing()
    {
        return ySpacingData;
    }

    public void SetYSpacing(Attribute3 value)
    {
        ySpacingData = value;
    }
}
