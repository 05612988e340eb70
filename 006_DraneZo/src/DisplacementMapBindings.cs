/*
 * Binds a displacement-map filter element for script. It registers five numeric constants, 0
 * through 4, built with ejdp, and five read-only members: the two inputs, the scale and the two
 * channel selectors. No member has a setter. Every getter follows the same pattern: read the
 * property, return null when it is null, and otherwise wrap the ElementReference with
 * ValueConverter.dygb under ckio() and finish with dyfz.
 */
using System;

internal sealed class DisplacementMapBindings : ElementBinding<DisplacementMapElement>
{
    public DisplacementMapBindings(BindingContext a) : base(a)
    {
    }

    public override string ElementName()
    {
        return StringTable.zlf(-880871389);
    }

    /// <summary>
    /// Uses the same StringTable key as PlaceholderBindings, so both element kinds report the same
    /// namespace.
    /// </summary>
    public override string NamespaceName()
    {
        return StringTable.zlf(-880875790);
    }

    protected override void RegisterMembers(AttributeRegistry<DisplacementMapElement>.Builder a)
    {
        // Constants are registered before members, and the five calls differ only in the value
        // handed to ejdp, which runs from 0d to 4d.
        a.cxuj(StringTable.zlf(-880871389), this.ejdp(0d));
        a.cxuj(StringTable.zlf(-880871389), this.ejdp(1d));
        a.cxuj(StringTable.zlf(-880871389), this.ejdp(2d));
        a.cxuj(StringTable.zlf(-880871389), this.ejdp(3d));
        a.cxuj(StringTable.zlf(-880871389), this.ejdp(4d));
        a.cxuh(StringTable.zlf(-880870361), MemberKind.ReadOnly, new Func<DisplacementMapElement, ScriptValue2>(GetIn1), (Action<DisplacementMapElement, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880870351), MemberKind.ReadOnly, new Func<DisplacementMapElement, ScriptValue2>(GetIn2), (Action<DisplacementMapElement, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-881076010), MemberKind.ReadOnly, new Func<DisplacementMapElement, ScriptValue2>(GetScale), (Action<DisplacementMapElement, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880871419), MemberKind.ReadOnly, new Func<DisplacementMapElement, ScriptValue2>(GetXChannelSelector), (Action<DisplacementMapElement, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880871190), MemberKind.ReadOnly, new Func<DisplacementMapElement, ScriptValue2>(GetYChannelSelector), (Action<DisplacementMapElement, ScriptValue2>)null);
    }

    /// <summary>
    /// The null check keeps a null In1 from reaching ValueConverter.dygb. GetIn2 through
    /// GetYChannelSelector repeat this shape, each for its own property.
    /// </summary>
    private ScriptValue2 GetIn1(DisplacementMapElement a)
    {
        ElementReference in1;
        in1 = a.In1;
        if (in1 == null)
        {
            return null;
        }
        return ValueConverter.dygb(in1, ckio()).dyfz();
    }

    private ScriptValue2 GetIn2(DisplacementMapElement a)
    {
        ElementReference in2;
        in2 = a.In2;
        if (in2 == null)
        {
            return null;
        }
        return ValueConverter.dygb(in2, ckio()).dyfz();
    }

    private ScriptValue2 GetScale(DisplacementMapElement a)
    {
        ElementReference scale;
        scale = a.Scale;
        if (scale == null)
        {
            return null;
        }
        return ValueConverter.dygb(scale, ckio()).dyfz();
    }

    private ScriptValue2 GetXChannelSelector(DisplacementMapElement a)
    {
        ElementReference xChannelSelector;
        xChannelSelector = a.XChannelSelector;
        if (xChannelSelector == null)
        {
            return null;
        }
        return ValueConverter.dygb(xChannelSelector, ckio()).dyfz();
    }

    private ScriptValue2 GetYChannelSelector(DisplacementMapElement a)
    {
        ElementReference yChannelSelector;
        yChannelSelector = a.YChannelSelector;
        if (yChannelSelector == null)
        {
            return null;
        }
        return ValueConverter.dygb(yChannelSelector, ckio()).dyfz();
    }
}
