// https://www.w3.org/TR/SVG11/animate.html#BaseValueProperty
internal sealed class AnimatedShortResolver : TypedHandler<BlendMode5>
{
    /// <summary>
    /// The flag chooses the animated value over the base value before the number is serialized.
    /// </summary>
    public override string Format(BlendMode5 element, TextState2 includes)
    {
        ushort v = includes.GetFlag() ? element.AnimVal : element.BaseVal;
        return SerializerRegistry.Serialize<ushort>(v);
    }
}
