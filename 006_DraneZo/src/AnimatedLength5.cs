/*
 * Scriptable animated length list exposed under its DOM name; its text form comes from the shared
 * converter registry.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGAnimatedLengthList")]
[Priority(PriorityLevel.High)]
internal sealed partial class AnimatedLength5 : AnimatedValue<LengthValue5>
{
/// <summary>
/// Returns a new instance built from the given base value and factory, never this object.
/// </summary>
internal override object CreateAnimated(LengthValue5 baseValue, System.Func<LengthValue5, LengthValue5> factory) {
return new AnimatedLength5(baseValue, factory);
}

public override string ToString() {
return ConverterRegistry.FormatValue<AnimatedLength5>(this);
}
}
