/*
 * Animated boolean wrapper exposed to script under the DOM name SVGAnimatedBoolean.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true), Scriptable, DomName("SVGAnimatedBoolean"), Priority(PriorityLevel.High)]
internal sealed partial class AnimatedBooleanValue : AnimatedValue<bool>
{
	/// <summary>
	/// Returns a new AnimatedBooleanValue built from the given value and function.
	/// </summary>
	internal override object CreateAnimated(bool a, Func<bool, bool> b)
	{
		return new AnimatedBooleanValue(a, b);
	}

	public override string ToString()
	{
		// The string form comes from the converter registry, not from the wrapped value directly.
		return ConverterRegistry.FormatValue<AnimatedBooleanValue>(this);
	}
}
