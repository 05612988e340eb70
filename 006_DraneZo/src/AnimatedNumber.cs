/*
 * Float-valued animated attribute visible to scripts; CloneWith builds a new instance from a value
 * and transform, and ToString delegates to SerializerRegistry.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedNumber")]
[Scope(ElementKind.Interface)]
internal sealed partial class AnimatedNumber : AnimatedValue<float>
{
	internal override object CloneWith(float value, Func<float, float> transform)
	{
		return new AnimatedNumber(value, transform);
	}

	public override string ToString()
	{
		return SerializerRegistry.Serialize<AnimatedNumber>(this);
	}
}
