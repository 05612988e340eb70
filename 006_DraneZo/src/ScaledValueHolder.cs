/// <summary>
/// Configuration node named "CFigOpacity" holding an optional float scale read from XML, plus two
/// string values reached through FindItem by key. It also converts that scale to and from text.
/// </summary>
internal sealed class ScaledValueHolder : ConfigNode, IStringConverter
{
    private System.Nullable<float> scale;
    public System.Nullable<float> GetScale()
    {
        return this.scale;
    }
    public void SetScale(System.Nullable<float> a)
    {
        this.scale = a;
    }
    /// <summary>
    /// The base clone is cast back and scale is copied onto it.
    /// </summary>
    public override object Clone()
    {
        ScaledValueHolder a = (ScaledValueHolder)base.Clone();
        a.scale = this.scale;
        return a;
    }
    /// <summary>
    /// The scale is parsed from the node before the base processes it.
    /// </summary>
    internal override void __n4deed728285d7e8fddd012cd(XmlContext a, System.Xml.XmlNode b)
    {
        this.scale = a.ParseFloat(b);
        base.__n4deed728285d7e8fddd012cd(a, b);
    }
    internal override ConfigNode ParentNode()
    {
        return new ScaledValueHolder();
    }
    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return "CFigOpacity";
    }
    internal string GetStoredValue()
    {
        return (string)this.FindItem("ok_keyword_valign_attribute_name").ekhe();
    }
    internal void SetStoredValue(string a)
    {
        this.FindItem("ok_keyword_valign_attribute_name").ekhf(a);
    }
    internal string GetStoredSuffix()
    {
        return (string)this.FindItem("ok_keyword_halign_attribute_name").ekhe();
    }
    internal void SetStoredSuffix(string a)
    {
        this.FindItem("ok_keyword_halign_attribute_name").ekhf(a);
    }
    /// <summary>
    /// Returns null when no scale is set; otherwise it formats the scale with the given culture.
    /// </summary>
    public string ToText(System.Globalization.CultureInfo a)
    {
        if (!scale.HasValue)
        {
            return null;
        }
        return scale.Value.ToString(a);
    }
    /// <summary>
    /// Does not store anything: it returns true only when the text parses with the invariant
    /// culture to a value exactly equal to the current scale. An unset scale, or text that fails to
    /// parse such as "abc", gives false.
    /// </summary>
    public bool TryParse(string a)
    {
        float b = default;
        bool c = default;
        if (!scale.HasValue)
        {
            return false;
        }
        try
        {
            float d = float.Parse(a, System.Globalization.CultureInfo.InvariantCulture);
            b = d;
            bool e = b.Equals(scale.Value);
            c = e;
        }
        catch (System.Exception)
        {
            bool g = false;
            c = g;
        }
        return c;
    }
}
