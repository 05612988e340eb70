/// <summary>
/// CSS engine contract extending IElementFactory2. It exposes a name, count and root, looks up
/// style declarations for elements, pseudo-elements and draw commands, combines two declarations,
/// evaluates property keys, matches font-face rules, indexes styles by nwa keys, and normalizes
/// strings.
/// </summary>
interface ICssEngine : IElementFactory2
{
    string Name();
    int Count();
    ojd Root();
    CssStyleDeclaration Query(ColorSpaceInput p0, PseudoElement p1);
    CssStyleDeclaration Combine(CssStyleDeclaration p0, CssStyleDeclaration p1);
    CssStyleDeclaration GetStyle(DrawCommand p0, string p1);
    CssStyleDeclaration GetStyle(ColorSpaceInput p0);
    CssValue Evaluate(IPropertyKey p0);
    System.Collections.Generic.List<CSSFontFaceRule> Matches(zvw p0);
    System.Collections.Generic.Dictionary<nwa, CssStyleDeclaration> Index(DrawCommand p0);
    bool Contains(nwa p0);
    ICssStyleDeclaration2 Find(string p0, ColorSpaceInput p1);
    ICssStyleDeclaration2 Find(ColorSpaceInput p0, string p1);
    string Normalize(string p0);
}
