/*
 * Animated length list exposed to script; CloneWith builds a new instance from a value and a
 * transform, and ToString hands itself to SerializerRegistry.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedLengthList")]
[Scope(ElementKind.Window | ElementKind.Worker)]
internal sealed partial class AnimatedLengthList : AnimatedValue<LengthList>
{
    internal override object CloneWith(LengthList value, Func<LengthList, LengthList> transform) =>
        new AnimatedLengthList(value, transform);

    public override string ToString() => SerializerRegistry.Serialize<AnimatedLengthList>(this);
}
