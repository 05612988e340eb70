/*
 * Declares DOM-facing contracts: XPath evaluation, node connection and locking, style merging and
 * application, data transforms, selection access, element siblings, counter-style rules and event
 * sinks. Several interfaces carry ComVisible(true) and JsAccess(Public), and their CssName values
 * match the member names they tag.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[CssName("XPathExpression")]
[JsAccess(JsExposureKind.Public)]
internal interface IXPathExpression
{
    [CssName("evaluate")]
    IXPathResult Evaluate(DomNode contextNode, NamespaceResolver resolver, object result);
}

internal interface IConnectionManager
{
    void Connect(DomNode source, DomNode target);
    void Disconnect(DomNode node);
    /// <summary>
    /// Extends Connect with a LockTarget and an exclusive flag. Lock and Detach each act on a
    /// single node.
    /// </summary>
    void ConnectWith(DomNode source, DomNode target, LockTarget lockTarget, bool exclusive);
    void Lock(DomNode node, LockTarget lockTarget);
    void Detach(DomNode node);
}

internal interface IStyleMerger
{
    [KeepMember(true)]
    void Merge(StyleDeclaration declaration, IDictionary<string, StyleValue> source, IDictionary<string, StyleValue> target);
}

internal interface IDataTransformer
{
    TransformData Transform(int index, TransformData data, TransformSettings settings, IStyleContext context);
}

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Public)]
internal interface ISelectionHost
{
    TextSelection GetSelection();
    void SetSelection(TextSelection selection);
    SelectionRange GetRange();
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[DomAttribute]
[JsAccess(JsExposureKind.Public)]
internal interface IElementSiblings
{
    [CssName("previousElementSibling")]
    Element2 previousElementSibling
    {
        get;
    }
    [CssName("nextElementSibling")]
    Element2 nextElementSibling
    {
        get;
    }
}

/// <summary>
/// IEventHandlerA and IEventHandlerB declare the same Handle signature. A class implementing both
/// needs explicit implementations to act differently for each; otherwise one public Handle serves
/// both.
/// </summary>
internal interface IEventHandlerA
{
    void Handle(object sender, EventData data);
}

internal interface IEventHandlerB
{
    void Handle(object sender, EventData data);
}

internal interface IEventSink
{
    void Notify(object value);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[CssName("CSSCounterStyleRule")]
[JsAccess(JsExposureKind.Public)]
internal interface ICounterStyleRule : ICSSRule
{
    string Name
    {
        get;
    }
    string CounterType
    {
        get;
    }
    /// <summary>
    /// Symbols are read through a method, while the other rule values are read-only properties.
    /// </summary>
    string GetSymbols();
    string Prefix
    {
        get;
    }
    string Suffix
    {
        get;
    }
    string Fallback
    {
        get;
    }
}

internal interface IStyleApplier
{
    void ApplyStyles(StyleTarget target, Expression expression, List<StyleRule> rules);
}
