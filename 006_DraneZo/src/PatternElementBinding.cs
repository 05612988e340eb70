/*
 * Gives script read access to thirteen members of a PatternElement: units, transform, position and
 * size, href, conditional lists, view box and aspect ratio. Every member is registered with a
 * getter and no setter, and every getter returns null for a null property or otherwise the result
 * of ValueConverter.dygb with ckio(), finished by dyfz.
 */
using System;

internal sealed class PatternElementBinding : ElementBinding<PatternElement> {
    public PatternElementBinding(BindingContext context) : base(context){
    }
    public override string TagName {
        get {
            return StringTable.zlf(-880900637);
        }
    }
    /// <summary>
    /// Shares its namespace key with GaussianBlurBinding and LightingFilterBinding.
    /// </summary>
    public override string NamespaceUri {
        get {
            return StringTable.zlf(-880875790);
        }
    }
    /// <summary>
    /// Entries are registered in the order below; unlike HtmlInputElementBinding, none is
    /// MemberKind.Attribute.
    /// </summary>
    protected override void RegisterProperties(AttributeRegistry<PatternElement>.Builder builder) {
        builder.cxuh(StringTable.zlf(-880900661), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetPatternUnits), null);
        builder.cxuh(StringTable.zlf(-880900644), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetPatternContentUnits), null);
        builder.cxuh(StringTable.zlf(-880900698), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetPatternTransform), null);
        // X, Y, Width and Height use different StringTable keys from FilterPrimitiveBinding's X
        // and Y, so their names are looked up separately.
        builder.cxuh(StringTable.zlf(-881148683), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetX), null);
        builder.cxuh(StringTable.zlf(-881148712), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetY), null);
        builder.cxuh(StringTable.zlf(-881162750), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetWidth), null);
        builder.cxuh(StringTable.zlf(-881163022), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetHeight), null);
        builder.cxuh(StringTable.zlf(-881073038), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetHref), null);
        // RequiredFeatures alone uses an inline lambda; it keeps the same null check as the named
        // getters.
        builder.cxuh(StringTable.zlf(-880875863), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(element =>
                {
                    var features = element.RequiredFeatures;
                    return features == null ? null : ValueConverter.dygb(features, ckio()).dyfz();
                }
                ), null);
        // RequiredExtensions and SystemLanguage, registered next, use the same null-or-convert
        // rule as RequiredFeatures.
        builder.cxuh(StringTable.zlf(-880875842), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetRequiredExtensions), null);
        builder.cxuh(StringTable.zlf(-880875879), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetSystemLanguage), null);
        builder.cxuh(StringTable.zlf(-880872774), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetViewBox), null);
        builder.cxuh(StringTable.zlf(-880870980), MemberKind.Element, new System.Func<PatternElement, ScriptValue2>(GetPreserveAspectRatio), null);
    }

    private ScriptValue2 GetPatternUnits(PatternElement element) {
        var value = element.PatternUnits;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetPatternContentUnits(PatternElement element) {
        var value = element.PatternContentUnits;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetPatternTransform(PatternElement element) {
        // PatternTransform goes through ValueConverter like the length values; no getter in this
        // binding uses cxub.
        var value = element.PatternTransform;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetX(PatternElement element) {
        var value = element.X;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetY(PatternElement element) {
        var value = element.Y;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetWidth(PatternElement element) {
        var value = element.Width;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetHeight(PatternElement element) {
        var value = element.Height;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetHref(PatternElement element) {
        // Href is converted the same way as the lengths; a null href comes back to script as null.
        var value = element.Href;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetRequiredExtensions(PatternElement element) {
        var value = element.RequiredExtensions;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetSystemLanguage(PatternElement element) {
        var value = element.SystemLanguage;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetViewBox(PatternElement element) {
        // A null ViewBox returns null, so script gets no box rather than an empty one.
        var value = element.ViewBox;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetPreserveAspectRatio(PatternElement element) {
        // PreserveAspectRatio, the last of the thirteen members, follows the same rule.
        var value = element.PreserveAspectRatio;
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }
}
