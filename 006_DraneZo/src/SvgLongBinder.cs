/*
 * Exposes an SvgAnimatedLong under a name from StringTable, with BaseVal registered as writable
 * and AnimVal as read-only.
 */
using System;

/// <summary>
/// Binds the scriptable properties of an animated SVG long value.
/// </summary>
internal sealed class SvgLongBinder : BindingBase<SvgAnimatedLong>
{
    public override string ElementName
    {
        get
        {
            return StringTable.xmn(-74616196);
        }
    }

    protected override void BindProperties(BindingContext<SvgAnimatedLong>.PropertyBuilder builder)
    {
        // Converting to long rounds doubles to the nearest whole number with ties to even, so 3.7
        // gives 4 and 2.5 gives 2. Values outside the long range throw OverflowException.
        builder.fazh(StringTable.xmn(-74616306), ValueKind.ReadWrite, new Func<SvgAnimatedLong, BindingValue>((element) => fazb(element.BaseVal)), (element, value) => element.BaseVal = (long)Convert.ChangeType(value.abdk(), typeof(long)));
        // A null setter goes with ValueKind.ReadOnly, so AnimVal can only be read.
        builder.fazh(StringTable.xmn(-74616264), ValueKind.ReadOnly, new Func<SvgAnimatedLong, BindingValue>((element) => fazb(element.AnimVal)), null);
    }
}
