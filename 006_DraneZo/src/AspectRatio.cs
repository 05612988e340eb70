/*
 * Wraps an ImageFilter2 value as an animated attribute: CreateAnimated builds a new AspectRatio
 * from a value and a mapping function, and ToString defers to ConverterRegistry.FormatValue.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGAnimatedPreserveAspectRatio")]
[Priority(PriorityLevel.NoUpdates)]
internal sealed partial class AspectRatio : AnimatedValue<ImageFilter2>
{
    internal override object CreateAnimated(ImageFilter2 r, Func<ImageFilter2, ImageFilter2> a)
    {
        return new AspectRatio(r, a);
    }

    public override string ToString()
    {
        return ConverterRegistry.FormatValue<AspectRatio>(this);
    }
}
