/*
 * Animated rectangle value built from a base rectangle and a converter function; cloning builds a
 * new instance from the given pair, and ToString defers to the serializer registry.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedRect")]
[Scope(ElementKind.Animated)]
internal sealed class MappingState(SvgRectangle baseValue, Func<SvgRectangle, SvgRectangle> converter) : AnimatedValue<SvgRectangle>(baseValue, converter)
{
    internal override object CloneWith(SvgRectangle baseValue, Func<SvgRectangle, SvgRectangle> converter)
    {
        return new MappingState(baseValue, converter);
    }

    public override string ToString()
    {
        return SerializerRegistry.Serialize<MappingState>(this);
    }
}
