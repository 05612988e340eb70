/*
 * Exposes five members of a LightingFilterElement to script, all registered with getters and no
 * setters. Each getter reads one property and returns null when it is null, otherwise the
 * ValueConverter result for it.
 */
using System;

internal sealed class LightingFilterBinding : ElementBinding<LightingFilterElement> {
    public LightingFilterBinding(BindingContext context) : base(context){
    }
    public override string TagName {
        get {
            return StringTable.zlf(-880869482);
        }
    }
    public override string NamespaceUri {
        // Same namespace key as GaussianBlurBinding and PatternElementBinding, so the three
        // bindings share one namespace.
        get {
            return StringTable.zlf(-880875790);
        }
    }
    protected override void RegisterProperties(AttributeRegistry<LightingFilterElement>.Builder builder) {
        // The name key for In1 matches the one GaussianBlurBinding uses, so both elements expose
        // that input under one name.
        builder.cxuh(StringTable.zlf(-880870361), MemberKind.Element, new System.Func<LightingFilterElement, ScriptValue2>(GetIn1), null);
        builder.cxuh(StringTable.zlf(-880871352), MemberKind.Element, new System.Func<LightingFilterElement, ScriptValue2>(GetSurfaceScale), null);
        builder.cxuh(StringTable.zlf(-880871331), MemberKind.Element, new System.Func<LightingFilterElement, ScriptValue2>(GetDiffuseConstant), null);
        // The X and Y kernel lengths are separate members, each with its own getter, rather than
        // one pair.
        builder.cxuh(StringTable.zlf(-880869422), MemberKind.Element, new System.Func<LightingFilterElement, ScriptValue2>(GetKernelUnitLengthX), null);
        builder.cxuh(StringTable.zlf(-880869446), MemberKind.Element, new System.Func<LightingFilterElement, ScriptValue2>(GetKernelUnitLengthY), null);
    }

    private ScriptValue2 GetIn1(LightingFilterElement element) {
        // Every getter here follows this shape; none wraps its value through cxub.
        var value = element.In1;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetSurfaceScale(LightingFilterElement element) {
        var value = element.SurfaceScale;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetDiffuseConstant(LightingFilterElement element) {
        var value = element.DiffuseConstant;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetKernelUnitLengthX(LightingFilterElement element) {
        var value = element.KernelUnitLengthX;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetKernelUnitLengthY(LightingFilterElement element) {
        var value = element.KernelUnitLengthY;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }
}
