/*
 * Holds an animated long value. It clones itself with a new value and transform, and renders as
 * text through the serializer registered for its own type.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedInteger")]
[Scope(ElementKind.Animated)]
internal sealed partial class AnimatedInteger : AnimatedValue<long>
{
	internal override object CloneWith(long value, Func<long, long> transform)
	{
		return new AnimatedInteger(value, transform);
	}

	public override string ToString()
	{
		return SerializerRegistry.Serialize<AnimatedInteger>(this);
	}
}
