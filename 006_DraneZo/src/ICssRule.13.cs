/// <summary>
/// CSS rule contract with get/set pairs for css, media and value text, accessors for parent rule,
/// style sheet, owner node, first and last children, length and declarations, and InsertRule, which
/// returns a CssRuleRef for the rule it takes.
/// </summary>
internal interface ICssRule
{
    FontProgramType GetParentRule();

    string GetCssText();

    void SetCssText(string text);

    CssStyleSheet GetParentStyleSheet();

    string GetMediaText();

    void SetMediaText(string text);

    string GetValueText();

    void SetValueText(string text);

    CssNode GetFirstChild();

    CssNode GetLastChild();

    int GetLength();

    IDrawingContext GetRule();

    IGlyphTable GetDeclarations();

    IFontTable GetOwnerNode();

    CssValue GetPropertyValue();

    IStreamLoader GetPriority();

    CssRuleRef InsertRule(FontProgramType rule);
}
