/*
 * A CssPropertyBase whose kind name and detail text are both Keywords.Tr, with construction passed
 * straight to the base.
 */
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.Resource;

internal sealed class NamespacedElement : CssPropertyBase
{
    internal NamespacedElement(TextSpan span, HtmlNode2 node, string name) : base(span, node, name)
    {
    }

    internal override string GetKindName()
    {
        return Keywords.Tr;
    }

    internal override string GetDetail()
    {
        return Keywords.Tr;
    }
}
