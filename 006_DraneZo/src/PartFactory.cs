/// <summary>
/// Maps numeric rule-kind codes to new CSS rule objects built with the given parent and parent
/// rule. Each call creates a fresh instance, and codes outside 0 to 9 and 11 return null.
/// CreatePair builds the same type as kind 1.
/// </summary>
internal sealed class PartFactory {
    internal static PartFactory Create() {
        return new PartFactory();
    }
    /// <summary>
    /// The order of the cases does not matter, because each code matches exactly one case. Code 10
    /// and negative codes fall through to the default.
    /// </summary>
    public ICssRule CreateForKind(short kind, CssParent parent, ICssRule parentRule) {
        switch (kind) {
        case 1:
            return new CssStyleRule(parent, parentRule);
        case 4:
            return new CssStyleSheetWrapper(parent, parentRule);
        case 2:
            return new StyleDeclaration(parent, parentRule);
        case 5:
            return new CssFontFaceRule(parent, parentRule);
        case 3:
            return new LinkElement3(parent, parentRule);
        case 6:
            return new CssStyleRule2(parent, parentRule);
        case 9:
            return new StyleRule(parent, parentRule);
        case 7:
            return new CssGroupingRule(parent, parentRule);
        case 8:
            return new CssDeclarationBlock(parent, parentRule);
        case 0:
            return new CssTextNode(parent, parentRule);
        case 11:
            return new CounterDescriptor(parent, parentRule);
        default:
            return null;
        }
    }
    public ICssStyleRule CreatePair(CssParent parent, ICssRule parentRule) {
        return new CssStyleRule(parent, parentRule);
    }
}
