/// <summary>
/// Formats a view-box attribute as text, using its animated value when the provider reports
/// animation and its base value otherwise.
/// </summary>
internal sealed class AnimatedValueResolver : TypedSerializerBase<ViewBoxAttribute>
{
    public override string Format(ViewBoxAttribute attribute, FormatProvider provider)
    {
        AnimatedRect value = provider.IsAnimated() ? attribute.AnimVal : attribute.BaseVal;
        return ConverterRegistry.FormatValue<AnimatedRect>(value);
    }
}
