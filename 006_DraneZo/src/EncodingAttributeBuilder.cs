using System;

/// <summary>
/// Binds one writable string attribute for the element's encoding, together with a title.
/// </summary>
internal sealed class EncodingAttributeBuilder : BindingBase<tpz>
{
    public override string ElementName()
    {
        return StringTable.xmn(-74799204);
    }
    public override string Title()
    {
        return StringTable.xmn(-74799231);
    }
    protected override void DefineAttributes(BindingContext<tpz>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74890706), ValueKind.ReadWrite, new Func<tpz, BindingValue>(this.GetEncoding), new Action<tpz, BindingValue>(this.SetEncoding));
    }
    private BindingValue GetEncoding(tpz element)
    {
        return fazb(element.Encoding);
    }
    private void SetEncoding(tpz element, BindingValue value)
    {
        // Assignment converts the script value to a string first; an unconvertible value throws.
        element.Encoding = (string)Convert.ChangeType(value.abdk(), typeof(string));
    }
}
