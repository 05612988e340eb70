/// <summary>
/// Exposes a target's boolean base value as a read-write binding property and its animated value as
/// a read-only one, under a tag name from the string table. Both values reach the binding layer
/// wrapped through fazb.
/// </summary>
internal sealed class AnimatedBooleanDescriptor : BindingBase<AnimatedBooleanTarget>
{
    [global::System.Runtime.CompilerServices.SpecialName]
    public override string TagName()
    {
        return StringTable.xmn(-74616278);
    }

    protected override void RegisterProperties(BindingContext<AnimatedBooleanTarget>.PropertyBuilder that)
    {
        that.fazh(StringTable.xmn(-74616306), ValueKind.ReadWrite, this.GetBaseValue, this.SetBaseValue);
        that.fazh(StringTable.xmn(-74616264), ValueKind.Read, (AnimatedBooleanTarget target) => fazb(target.AnimVal), null);
    }

    private BindingValue GetBaseValue(AnimatedBooleanTarget that)
    {
        return fazb(that.BaseVal);
    }

    private void SetBaseValue(AnimatedBooleanTarget that, BindingValue to)
    {
        // Convert.ChangeType turns whatever abdk() returns into a bool, and throws if that value
        // cannot be converted.
        that.BaseVal = (bool)System.Convert.ChangeType(to.abdk(), typeof(bool));
    }

    private BindingValue GetAnimatedValue(AnimatedBooleanTarget that)
    {
        return fazb(that.AnimVal);
    }
}
