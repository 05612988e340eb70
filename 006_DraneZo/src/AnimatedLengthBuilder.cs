using System;

/// <summary>
/// Binds a writable base value and a read-only animated value for a float length.
/// </summary>
internal sealed class AnimatedLengthBuilder : BindingBase<gso>
{
    public override string ElementName()
    {
        return StringTable.xmn(-74615339);
    }
    protected override void DefineAttributes(BindingContext<gso>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74616306), ValueKind.ReadWrite, new Func<gso, BindingValue>(this.GetBaseValue), new Action<gso, BindingValue>(this.SetBaseValue));
        // The animated value has no setter; scripts can change only the base value.
        builder.fazh(StringTable.xmn(-74616264), ValueKind.ReadOnly, (gso length) => fazb(length.AnimVal), null);
    }
    private BindingValue GetBaseValue(gso length)
    {
        return fazb(length.BaseVal);
    }
    private void SetBaseValue(gso length, BindingValue value)
    {
        // Convert.ChangeType throws when the script value cannot become a float.
        length.BaseVal = (float)Convert.ChangeType(value.abdk(), typeof(float));
    }
}
