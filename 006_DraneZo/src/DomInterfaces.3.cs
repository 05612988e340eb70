/*
 * Declares COM-visible interfaces for a DOM-style object model: an owned node's owner element, a
 * document host's settings, root, context and session accessors with handler attachment, three
 * string lists for required features, extensions and system language, lookup by id, and a CSS
 * style rule. Every property here has a getter only, and the Binding attributes pair members with
 * camelCase names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IOwnedNode
{
    [Binding("ownerElement")]
    ElementNode OwnerElement
    {
        get;
    }
}

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level1)]
internal interface IDocumentHost
{
    HostSettings GetSettings();
    DocumentRoot GetRoot();
    HostContext GetContext();
    ScriptHandler GetSession();
    void Attach(CommandHandler handler);
    void AttachSource(SourceHandler handler);
}

[ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface ISwitchAttributes
{
    [Binding("requiredFeatures")]
    StringListValue RequiredFeatures
    {
        get;
    }
    [Binding("requiredExtensions")]
    StringListValue RequiredExtensions
    {
        get;
    }
    [Binding("systemLanguage")]
    StringListValue SystemLanguage
    {
        get;
    }
}

[ComVisible(true)]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IDocumentLookup
{
    /// <summary>
    /// Returns an ElementNode and is marked NodeResult; what comes back for an id with no match is
    /// up to the implementer.
    /// </summary>
    [Binding("getElementById")]
    [NodeResult]
    ElementNode GetElementById(string id);
}

[ComVisible(true)]
[Legacy]
[Binding("CSSStyleRule")]
[ComponentFlags(SpecLevel.Level3)]
internal interface ICssStyleRule : ICssRule
{
    [Binding("selectorText")]
    string SelectorText
    {
        get;
    }
    [Binding("style")]
    ICssStyleDeclaration Style
    {
        get;
    }
}
