/// <summary>
/// Rule registry whose GetRules returns an AttributeMap from string to lists of string pairs.
/// AddRule takes a string and an IPageElement; HasRule and FindRule each come with and without an
/// abny argument, and FindRuleByKey, FindRuleBySelector and GetRuleFor, which takes an fuj, also
/// return an IPageElement. GetDeclaration returns an IDocumentNode3 for a string.
/// </summary>
internal interface IStyleSheetRegistry
{
    AttributeMap<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> GetRules();

    void AddRule(string p0, IPageElement p1);

    bool HasRule(string p0, abny p1);

    bool HasRule(string p0);

    IPageElement FindRule(string p0, abny p1);

    IPageElement FindRule(string p0);

    IPageElement FindRuleByKey(string p0);

    IPageElement FindRuleBySelector(string p0);

    IPageElement GetRuleFor(fuj p0);

    IDocumentNode3 GetDeclaration(string p0);
}
