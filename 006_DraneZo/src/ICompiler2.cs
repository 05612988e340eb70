/// <summary>
/// Computes, merges and parses CssStyleDeclaration values for elements and nodes, and supplies
/// initial property values and font faces, extending IFontResolver.
/// </summary>
internal interface ICompiler2 : IFontResolver
{
    string GetName();
    int GetVersion();
    nod GetOptions();
    CssStyleDeclaration ComputeStyle(ElementStore element, uch context);
    CssStyleDeclaration MergeStyles(CssStyleDeclaration first, CssStyleDeclaration second);
    CssStyleDeclaration GetPseudoStyle(ParentNode node, string pseudo);
    CssStyleDeclaration GetInlineStyle(ElementStore element);
    CssValue GetInitialValue(PropertyKey key);
    System.Collections.Generic.List<ICssFontFaceRule> GetFontFaces(IStyleSheetHost host);
    System.Collections.Generic.Dictionary<vnv, CssStyleDeclaration> GetPseudoStyles(ParentNode node);
    bool IsSupported(vnv kind);
    CssStyleDeclaration2 ParseDeclaration(string text, ElementStore element);
    /// <summary>
    /// Argument order is element then text, the reverse of ParseDeclaration, so the two calls must
    /// not be written alike.
    /// </summary>
    CssStyleDeclaration2 CreateDeclaration(ElementStore element, string text);
    string NormalizeText(string text);
}
