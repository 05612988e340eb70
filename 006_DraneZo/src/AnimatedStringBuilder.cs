using System;

/// <summary>
/// Binds a writable base string and a read-only animated string.
/// </summary>
internal sealed class AnimatedStringBuilder : BindingBase<scz>
{
    public override string ElementName()
    {
        return StringTable.xmn(-74615438);
    }

    protected override void DefineAttributes(BindingContext<scz>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74616306), ValueKind.ReadWrite, new Func<scz, BindingValue>(this.GetBaseValue), new Action<scz, BindingValue>(this.SetBaseValue));
        // The animated value has no setter, so writes go through the base value only.
        builder.fazh(StringTable.xmn(-74616264), ValueKind.ReadOnly, (scz text) => fazb(text.AnimVal), null);
    }
    private BindingValue GetBaseValue(scz text)
    {
        return fazb(text.BaseVal);
    }
    private void SetBaseValue(scz text, BindingValue value)
    {
        // Null script values stay null after ChangeType to string.
        text.BaseVal = (string)Convert.ChangeType(value.abdk(), typeof(string));
    }
}
