/*
 * Parent node that exposes its element children, the first and last element child, the child
 * count, and CSS selector queries.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[DomObject]
[Config(ElementFlags.Visible | ElementFlags.Scriptable)]
internal interface IParentElement : INode
{
    [DomName("children")]
    ElementList2 Children { get; }

    AttributeContext FirstElementChild { get; }

    AttributeContext LastElementChild { get; }

    int ChildElementCount { get; }

    /// <summary>
    /// QuerySelector returns one AttributeContext and carries NullableResult. QuerySelectorAll
    /// returns a StaticNodeList and does not carry it.
    /// </summary>
    [DomName("querySelector")]
    [NullableResult]
    AttributeContext QuerySelector(string selectors);

    [DomName("querySelectorAll")]
    StaticNodeList QuerySelectorAll(string selectors);
}
