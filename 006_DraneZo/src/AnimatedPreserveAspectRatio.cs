/*
 * Animated aspect-ratio value exposed to scripting. CloneWith builds a new instance from a value
 * and a transform function, and ToString hands text output to the serializer registered for this
 * type.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedPreserveAspectRatio")]
[Scope(ElementKind.Interface)]
internal sealed partial class AnimatedPreserveAspectRatio : AnimatedValue<SvgAspectRatio>
{
    internal override object CloneWith(SvgAspectRatio value, Func<SvgAspectRatio, SvgAspectRatio> transform)
    {
        return new AnimatedPreserveAspectRatio(value, transform);
    }

    public override string ToString()
    {
        return SerializerRegistry.Serialize<AnimatedPreserveAspectRatio>(this);
    }
}
