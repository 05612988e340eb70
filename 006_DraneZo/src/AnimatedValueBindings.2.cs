/*
 * Maps an AnimatedElement's base and animated values to two named script properties. Only BaseVal
 * can be written, and it is coerced to text with Convert.ChangeType. AnimVal is registered
 * ReadOnly with no setter, so scripts can read it through ToCssValue but cannot assign it.
 */
using System;

internal sealed class AnimatedValueBindings : StylePropertyGroupBase<AnimatedElement>
{
    public override string GetNodeName() {
        return ResourceStrings.GetString(990675932);
    }

    protected override void RegisterProperties(PropertyCollectionBase<AnimatedElement>.PropertyRegistrar registrar)
    {
        registrar.AddProperty(ResourceStrings.GetString(990676128), ValueKind.ReadWrite, new PropertyGetter<AnimatedElement, CssValue>(GetBaseVal), new PropertySetter<AnimatedElement, CssValue>(SetBaseVal));
        registrar.AddProperty(ResourceStrings.GetString(990676118), ValueKind.ReadOnly, new PropertyGetter<AnimatedElement, CssValue>(GetAnimVal), null);
    }

    private CssValue GetBaseVal(AnimatedElement element) {
        return ToCssValue(element.BaseVal);
    }

    private void SetBaseVal(AnimatedElement element, CssValue value) {
        element.BaseVal = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
    }

    private CssValue GetAnimVal(AnimatedElement element) {
        return ToCssValue(element.AnimVal);
    }
}
