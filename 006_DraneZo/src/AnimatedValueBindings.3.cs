/*
 * Exposes an animated value to script as two members: a base value that scripts can read and
 * write, and an animated value they can only read. Both getters return null when the property is
 * null, and otherwise wrap the reference through ValueConverter.dygb with ckio() and dyfz.
 */
using System;

internal sealed class AnimatedValueBindings : ElementBinding<AnimatedValue>
{
    public AnimatedValueBindings(BindingContext a) : base(a)
    {
    }

    public override string ElementName()
    {
        return StringTable.zlf(-880875993);
    }

    protected override void RegisterMembers(AttributeRegistry<AnimatedValue>.Builder a)
    {
        a.cxuh(StringTable.zlf(-880876167), MemberKind.ReadWrite, new Func<AnimatedValue, ScriptValue2>(GetBaseVal), new Action<AnimatedValue, ScriptValue2>(SetBaseVal));
        a.cxuh(StringTable.zlf(-880876169), MemberKind.ReadOnly, new Func<AnimatedValue, ScriptValue2>(GetAnimVal), (Action<AnimatedValue, ScriptValue2>)null);
    }

    private ScriptValue2 GetBaseVal(AnimatedValue a)
    {
        ElementReference baseVal;
        baseVal = a.BaseVal;
        if (baseVal == null)
        {
            return null;
        }
        return ValueConverter.dygb(baseVal, ckio()).dyfz();
    }

    private void SetBaseVal(AnimatedValue a, ScriptValue2 b)
    {
        // The script value is cast straight to Bounds, so a non-null value of any other type
        // raises InvalidCastException.
        a.BaseVal = (Bounds)b.zoz();
    }

    private ScriptValue2 GetAnimVal(AnimatedValue a)
    {
        ElementReference animVal;
        animVal = a.AnimVal;
        if (animVal == null)
        {
            return null;
        }
        return ValueConverter.dygb(animVal, ckio()).dyfz();
    }
}
