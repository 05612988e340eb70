using System;

/// <summary>
/// Binds two writable string attributes, a citation and a date-time, and supplies a title.
/// </summary>
internal sealed class CitationAttributeBuilder : BindingBase<gcy>
{
    public override string ElementName()
    {
        return StringTable.xmn(-74614502);
    }
    public override string Title()
    {
        return StringTable.xmn(-74625644);
    }
    protected override void DefineAttributes(BindingContext<gcy>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74614513), ValueKind.ReadWrite, new Func<gcy, BindingValue>(this.GetCite), new Action<gcy, BindingValue>(this.SetCite));
        builder.fazh(StringTable.xmn(-74614470), ValueKind.ReadWrite, new Func<gcy, BindingValue>(this.GetDateTime), new Action<gcy, BindingValue>(this.SetDateTime));
    }
    private BindingValue GetCite(gcy element)
    {
        return fazb(element.Cite);
    }
    private void SetCite(gcy element, BindingValue value)
    {
        // ChangeType converts non-strings to strings; a failed conversion throws back into the
        // script.
        element.Cite = (string)Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetDateTime(gcy element)
    {
        return fazb(element.DateTime);
    }
    private void SetDateTime(gcy element, BindingValue value)
    {
        // The date-time is stored as a plain string and is not parsed or validated here.
        element.DateTime = (string)Convert.ChangeType(value.abdk(), typeof(string));
    }
}
