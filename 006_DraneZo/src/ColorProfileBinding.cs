/*
 * Binds two read-write properties of an mgp target, Compact and Type. The getters wrap the raw
 * value with fazb, and the setters run the abdk() value through Convert.ChangeType before
 * assigning it.
 */
using System;
using DraneZo;

internal sealed class ColorProfileBinding : BindingBase<mgp>
{
    public override string AttributeName() => StringTable.xmn(-74613615);
    public override string AttributeNamespace() => StringTable.xmn(-74625644);

    protected override void BindProperties(BindingContext<mgp>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74625078), ValueKind.ReadWrite, GetCompact, SetCompact);
        builder.fazh(StringTable.xmn(-74876735), ValueKind.ReadWrite, GetTypeValue, SetTypeValue);
    }

    private BindingValue GetCompact(mgp target)
    {
        var result = target.Compact;
        return fazb(result);
    }

    private void SetCompact(mgp target, BindingValue value)
    {
        // ChangeType throws for null or for text that is not a Boolean literal, such as "yes", and
        // Compact is then left unchanged.
        target.Compact = (bool)Convert.ChangeType(value.abdk(), typeof(bool));
    }

    private BindingValue GetTypeValue(mgp target)
    {
        var result = target.Type;
        return fazb(result);
    }

    private void SetTypeValue(mgp target, BindingValue value)
    {
        target.Type = (string)Convert.ChangeType(value.abdk(), typeof(string));
    }
}
