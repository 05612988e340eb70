/*
 * Wraps an animated string attribute. Creating from null falls back to the default value, and
 * assigning writes straight to the base value.
 */
using System;

internal sealed class AnimatedStringValue : ConverterBase4<SvgAnimatedString, string>
{
    internal override SvgAnimatedString Create(string value) =>
        Create(value ?? GetDefaultValue(), null);

    protected override SvgAnimatedString Create(string baseVal, Func<string, string>? directAccessor) =>
        new(baseVal, directAccessor);
    protected override void __n5fedb73cb170a0acb1d745e0(string value) => GetTypedValue().BaseVal = value;
}
