using System;
using System.Web;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.Cryptography;

internal sealed class AllowedSymbolMatcher : BoolExpression<ScopeContext2>
{
    private readonly NullableText[] allowedSymbols;

    public AllowedSymbolMatcher(params NullableText[] symbols)
    {
        this.allowedSymbols = symbols;
    }
    /// <summary>
    /// Only an element first child can match; any other node type, or a symbol not in the list,
    /// gives false.
    /// </summary>
    public override bool Evaluate222(ScopeContext2 scope)
    {
        if (scope.GetEmitter().FirstChild != null && scope.GetEmitter().FirstChild.NodeType == XmlNodeType.Element)
        {
            Element6 element = (Element6)scope.GetEmitter().FirstChild;
            foreach (NullableText fld in this.allowedSymbols)
            {
                if (Accessors.GetContextValue(element).axcw.Equals(fld))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
