/*
 * Binds EnumerationValue, letting BaseVal be read and written and AnimVal only read; both are
 * wrapped with fazb on the way out.
 */
using System;

internal sealed class EnumerationBinder : BindingBase<EnumerationValue>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string LocalName() { return StringTable.xmn(-74616237); }

    protected override void RegisterProperties(BindingContext<EnumerationValue>.PropertyBuilder desc)
    {
        // Convert.ChangeType to ushort throws OverflowException for values outside 0..65535, such
        // as -1 or 70000.
        desc.fazh(StringTable.xmn(-74616306), ValueKind.ReadWrite, (element) => fazb(element.BaseVal), (element, v) => { element.BaseVal = (ushort)Convert.ChangeType(v.abdk(), typeof(ushort)); });
        desc.fazh(StringTable.xmn(-74616264), ValueKind.Read, (element) => fazb(element.AnimVal), null);
    }
}
