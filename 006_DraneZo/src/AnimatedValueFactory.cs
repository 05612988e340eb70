/// <summary>
/// Builds a fresh ValueBase, or wraps a given value and its mapping function in a new
/// ValueAnimation.
/// </summary>
internal sealed class AnimatedValueFactory : ValueFactoryBase<ValueAnimation, ValueBase, ValueInterpolator>
{
    protected override ValueBase CreateValue()
    {
        return new ValueBase();
    }

    protected override ValueAnimation CreateValue(ValueBase value, System.Func<ValueBase, ValueBase> map)
    {
        return new ValueAnimation(value, map);
    }
}
