/// <summary>
/// Formats the base value when the context reports no animation, and the animated value otherwise.
/// </summary>
internal sealed class AnimatedValueSerializer : AnimatedValueSerializerBase<AnimatedValue>
{
    public override string FormatValue(AnimatedValue value, IAnimationContext context)
    {
        return ValueHelpers.Format((!context.IsAnimated()) ? value.BaseVal : value.AnimVal);
    }
}
