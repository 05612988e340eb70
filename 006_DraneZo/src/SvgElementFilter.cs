/*
 * Node filter that returns Ignore only for SVG elements with no children whose local name is in a
 * fixed list of eleven names. Any other node, including non-SVG nodes and Document7 elements, gets
 * Invalid. Three element types also get Invalid when they have certain attributes.
 */
using System.Linq;

internal sealed class SvgElementFilter : NodeRemovalVisitor
{
    /// <summary>
    /// Local names are matched against this list with exact, case-sensitive string equality.
    /// </summary>
    private static string[] names = new string[11]
    {
        StringDecoder2.GetString(1580565531),
        StringDecoder2.GetString(1580467251),
        StringDecoder2.GetString(1580707625),
        StringDecoder2.GetString(1580666699),
        StringDecoder2.GetString(1580669385),
        StringDecoder2.GetString(1580467823),
        StringDecoder2.GetString(1580727349),
        StringDecoder2.GetString(1580724941),
        StringDecoder2.GetString(1580374537),
        StringDecoder2.GetString(1580665779),
        StringDecoder2.GetString(1580374946)
    };

    public override FilterResult Resolve2(Node4 node)
    {
        SvgElement element = node as SvgElement;
        if (element == null)
        {
            return FilterResult.Invalid;
        }
        if (element is Document7 || !SvgElementFilter.names.Any((string name) => name == element.LocalName) || element.Children.Length != 0)
        {
            return FilterResult.Invalid;
        }
        // SvgPatternElement2 is rejected if it has any attribute, while Comment2 and
        // SvgMaskElement are each rejected for one specific attribute.
        if (element is SvgPatternElement2 && element.HasAttributes())
        {
            return FilterResult.Invalid;
        }
        if (element is Comment2 && element.HasAttribute(StringDecoder2.GetString(1580726249)))
        {
            return FilterResult.Invalid;
        }
        if (element is SvgMaskElement && element.HasAttribute(StringDecoder2.GetString(1580718051)))
        {
            return FilterResult.Invalid;
        }
        return FilterResult.Ignore;
    }
}
