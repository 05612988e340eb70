/*
 * Exposes an animated value to the binding layer as two named properties: a read-write base value
 * and a read-only animated value. Both getters return null for a missing node. Otherwise they wrap
 * the node through ValueConverter with this binding's context. The setter stores the incoming
 * object as the base value.
 */
using System;

internal sealed class AnimatedValueBindings : BindingBase<SvgAnimatedValue> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-74615423);
    }
    protected override void RegisterMappings(BindingContext<SvgAnimatedValue>.PropertyBuilder builder) {
        builder.AddProperty(StringTable.Get(-74616306), ValueKind.ReadWrite, new Func<SvgAnimatedValue, BindingValue>(this.GetBaseVal), new Action<SvgAnimatedValue, BindingValue>(this.SetBaseVal));
        // Passing null as the setter, together with ValueKind.ReadOnly, leaves this property with
        // no write path.
        builder.AddProperty(StringTable.Get(-74616264), ValueKind.ReadOnly, delegate(SvgAnimatedValue animated)
        {
            DomNode2 animVal = animated.AnimVal;
            if (animVal == null)
            {
                return null;
            }
            return ValueConverter.Create(animVal, this.GetContext()).ToValue();
        }, null);
    }

    private BindingValue GetBaseVal(SvgAnimatedValue animated)
    {
        DomNode2 baseVal = animated.BaseVal;
        if (baseVal == null)
        {
            return null;
        }
        return ValueConverter.Create(baseVal, this.GetContext()).ToValue();
    }

    private void SetBaseVal(SvgAnimatedValue animated, BindingValue value)
    {
        // An object that is not an ItemKey throws InvalidCastException here, while a null object
        // is stored as null.
        animated.BaseVal = (ItemKey)value.GetObject();
    }

    private BindingValue GetAnimVal(SvgAnimatedValue animated)
    {
        DomNode2 animVal = animated.AnimVal;
        if (animVal == null)
        {
            return null;
        }
        return ValueConverter.Create(animVal, this.GetContext()).ToValue();
    }
}
