/*
 * Exposes a tma target to the binding layer through two properties: a read-write one backed by
 * BaseVal, and a read-only one backed by AnimVal that is registered with a null setter. Both
 * getters return null for a null value. Otherwise they wrap the value through ValueConverter.cill
 * with bybm(), then cilj().
 */
using System.ComponentModel;
using DraneZo;

internal sealed class AnimatedLengthBinding2 : BindingBase<tma>
{
    public override string AttributeName() => StringTable.xmn(-74616219);

    protected override void BindProperties(BindingContext<tma>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74616306), ValueKind.ReadWrite, GetBaseVal, SetBaseVal);
        builder.fazh(StringTable.xmn(-74616264), ValueKind.ReadOnly, GetAnimVal, null);
    }

    private BindingValue GetBaseVal(tma target)
    {
        var result = target.BaseVal;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private void SetBaseVal(tma target, BindingValue value)
    {
        // abcg() must yield a LengthListElement or null here; any other type throws
        // InvalidCastException.
        target.BaseVal = (LengthListElement)value.abcg();
    }

    private BindingValue GetAnimVal(tma target)
    {
        var result = target.AnimVal;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }
}
