internal sealed partial class PreformattedElement : Element3
{
    public PreformattedElement()
    {
        // Defaults are 300 by 150 and "data"; PrepareAttributes compares width and height against
        // 300 and 150 to decide whether to write the size attributes.
        width = 300;
        height = 150;
        defaultMediaType = "data";
    }
    public ushort GetWidth()
    {
        return width;
    }
    /// <summary>
    /// Any ushort is accepted with no lower bound, so 0 is stored as given.
    /// </summary>
    public void SetWidth(ushort value)
    {
        width = value;
    }
    public ushort GetHeight()
    {
        return height;
    }
    public void SetHeight(ushort value)
    {
        height = value;
    }
    public string GetMediaType()
    {
        return mediaType;
    }
    public void SetMediaType(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            // Blank input stores null rather than an empty string.
            mediaType = null;
            return;
        }
        mediaType = value;
    }
    public string GetDefaultMediaType()
    {
        return defaultMediaType;
    }
    public void SetDefaultMediaType(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            // A blank value restores "data", so defaultMediaType is never blank and w:dataOrig
            // always gets a value.
            defaultMediaType = "data";
            return;
        }
        defaultMediaType = value;
    }
    public override string TagName
    {
        get
        {
            return "object";
        }
    }
    public override ElementCategory Categories
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Embedded | ElementCategory.Interactive;
        }
    }
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
        Attributes.SetAttribute("w:dataOrig", defaultMediaType);
        // w:height is written when mediaType is non-blank, or when the attribute already exists,
        // in which case it is replaced by the current mediaType.
        if (!StringHelpers.IsBlank(mediaType) || Attributes.Contains("w:height"))
        {
            Attributes.SetAttribute("w:height", mediaType);
        }
        // Default sizes are omitted unless the attribute already exists: width 300 with no
        // style:width writes nothing, while width 640 writes "640". Height works the same way
        // against 150.
        if (width != 300 || Attributes.Contains("style:width"))
        {
            Attributes.SetAttribute("style:width", width.ToString());
        }
        if (height != 150 || Attributes.Contains("style:height"))
        {
            Attributes.SetAttribute("style:height", height.ToString());
        }
    }
    protected internal override void PrependText<T>(T child)
    {
        // This child check rejects every child with ArgumentException, while the child-related
        // overrides below throw InvalidOperationException instead.
        throw new System.ArgumentException("This element cannot element any child elements.", "child");
    }
    public override HtmlNode CloneNode()
    {
        PreformattedElement clone = new PreformattedElement();
        clone.defaultMediaType = defaultMediaType;
        clone.mediaType = mediaType;
        clone.width = width;
        clone.height = height;
        // The four mapped attributes are left out because the copied fields recreate them in
        // PrepareAttributes.
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), new string[] { "w:dataOrig", "w:height", "style:width", "style:height" });
        return clone;
    }
    /// <summary>
    /// The overrides from here on report no children, and each insertion override, as well as
    /// ToMarkup, throws InvalidOperationException.
    /// </summary>
    public override bool HasChildren
    {
        get
        {
            return false;
        }
    }
    public override int ChildCount
    {
        get
        {
            return 0;
        }
    }
    public override NodeWrapper FirstChildNode
    {
        get
        {
            return null;
        }
    }
    public override NodeWrapper LastChildNode
    {
        get
        {
            return null;
        }
    }
    public override TChild GetChild<TChild>(int index)
    {
        throw new System.InvalidOperationException("This element cannot element any child elements.");
    }
    public override void Append<T>(T child)
    {
        throw new System.InvalidOperationException("This element cannot element any child elements.");
    }
    public override void Prepend<T>(T child)
    {
        throw new System.InvalidOperationException("This element cannot element any child elements.");
    }
    public override T InsertElement<T>(T child)
    {
        throw new System.InvalidOperationException("This element cannot element any child elements.");
    }
    public override T PrependElement<T>(T child)
    {
        throw new System.InvalidOperationException("This element cannot element any child elements.");
    }
    public override bool AllowsChildren
    {
        get
        {
            return false;
        }
    }
    public override Element3 AppendComment(string text)
    {
        throw new System.InvalidOperationException("This element cannot element any child elements.");
    }
    public override Element3 Append(string text)
    {
        throw new System.InvalidOperationException("This element cannot element any child elements.");
    }
    public override string ToMarkup(ISerializationOptions options)
    {
        throw new System.InvalidOperationException("This element cannot element any child elements.");
    }
    public override T Adopt<T>(T child)
    {
        throw new System.InvalidOperationException("This element cannot element any child elements.");
    }
    internal static PreformattedElement FromAttributes(AttributeCollection attributes)
    {
        PreformattedElement element = new PreformattedElement();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
        {
            return element;
        }
        string defaultType = attributes.GetAttributeValue("w:dataOrig");
        // A missing attribute keeps the default, while a present but blank one goes through the
        // setter, which turns it into "data" or null.
        if (defaultType != null)
        {
            element.SetDefaultMediaType(defaultType);
        }
        string type = attributes.GetAttributeValue("w:height");
        if (type != null)
        {
            element.SetMediaType(type);
        }
        ushort parsedWidth;
        // Parsing uses the invariant culture and tolerates surrounding whitespace, so " 640 "
        // gives 640. Text that is not a whole number from 0 to 65535, such as "70000", "-1" or
        // "12px", fails to parse and keeps the default.
        if (ushort.TryParse(attributes.GetAttributeValue("style:width"), System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out parsedWidth))
        {
            element.SetWidth(parsedWidth);
        }
        ushort parsedHeight;
        if (ushort.TryParse(attributes.GetAttributeValue("style:height"), System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out parsedHeight))
        {
            element.SetHeight(parsedHeight);
        }
        // The same four attributes as in CloneNode are left out, since the fields just set
        // regenerate them.
        AttributeCollection.CopyAttributesExcept(attributes, element.GetAttributes(), new string[] { "w:dataOrig", "w:height", "style:width", "style:height" });
        return element;
    }
}
