/// <summary>
/// Maps the constants and read-only references of a link style.
/// </summary>
internal sealed class LinkStyleMapper : ElementBinding<LinkStyle> {

    public LinkStyleMapper(BindingContext context) : base(context) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.zlf(-880894593);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.zlf(-880894883);
    }

    /// <summary>
    /// Six constants come first, registered through cxuj with values built by ejdp. They form two
    /// groups of three keys, each group numbered 0, 1 and 2, so the same numbers appear under
    /// different names. The four reference members after them are read-only and pass null setters.
    /// </summary>
    protected override void DefineMembers(AttributeRegistry<LinkStyle>.Builder builder) {
        builder.cxuj(StringTable.zlf(-880894650), ejdp(0d));
        builder.cxuj(StringTable.zlf(-880894664), ejdp(1d));
        builder.cxuj(StringTable.zlf(-880894696), ejdp(2d));
        builder.cxuj(StringTable.zlf(-880894470), ejdp(0d));
        builder.cxuj(StringTable.zlf(-880894497), ejdp(1d));
        builder.cxuj(StringTable.zlf(-880894529), ejdp(2d));
        // Each of the four getters reads its reference fresh from the style on every call; this
        // mapper caches no result.
        builder.cxuh(StringTable.zlf(-880894562), MemberKind.ReadOnly, new System.Func<LinkStyle, ScriptValue2>(GetStartOffset), null);
        builder.cxuh(StringTable.zlf(-880879771), MemberKind.ReadOnly, new System.Func<LinkStyle, ScriptValue2>(GetMethod), null);
        builder.cxuh(StringTable.zlf(-881150937), MemberKind.ReadOnly, new System.Func<LinkStyle, ScriptValue2>(GetSpacing), null);
        builder.cxuh(StringTable.zlf(-881073038), MemberKind.ReadOnly, new System.Func<LinkStyle, ScriptValue2>(GetHref), null);
    }

    private ScriptValue2 GetStartOffset(LinkStyle style) {
        ElementReference reference = style.StartOffset;
        // Every getter below has this shape. A null reference returns null without calling
        // ValueConverter. Any other reference is converted by dygb using ckio() and finished with
        // dyfz.
        if (reference == null) {
            return null;
        }
        return ValueConverter.dygb(reference, ckio()).dyfz();
    }

    private ScriptValue2 GetMethod(LinkStyle style) {
        ElementReference reference = style.Method;
        if (reference == null) {
            return null;
        }
        return ValueConverter.dygb(reference, ckio()).dyfz();
    }

    private ScriptValue2 GetSpacing(LinkStyle style) {
        ElementReference reference = style.Spacing;
        if (reference == null) {
            return null;
        }
        return ValueConverter.dygb(reference, ckio()).dyfz();
    }

    private ScriptValue2 GetHref(LinkStyle style) {
        ElementReference reference = style.Href;
        if (reference == null) {
            return null;
        }
        return ValueConverter.dygb(reference, ckio()).dyfz();
    }
}
