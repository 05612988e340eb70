/*
 * Compiles an XPath expression once, with a NamespaceResolver wrapped around the given resolver,
 * and evaluates it against nodes of one DomDocument. Before compiling, the text may be rebuilt
 * piece by piece by LowerCaseFunctionNames. EvaluateFilter creates a navigator over the context
 * node and document on every call, then adapts the result together with the expression's
 * ReturnType.
 */
using System;
using System.Text;
using System.Xml.XPath;

internal sealed class XPathFilter : ObservableModel, EvaluatorResult
{

    private readonly XPathExpression expression;

    private readonly DomDocument document;

    /// <summary>
    /// Compiles the XPath formula; unless the document uses one of the special resolvers,
    /// function names are lower-cased first.
    /// </summary>
    public XPathFilter(string value, DomDocument xPathResolverooxml, INamespaceResolver namespaceManager) {
        this.document = xPathResolverooxml;
        if (!Config2.Tokens.Token06.Equals(xPathResolverooxml.epve()) && !Config2.Tokens.Token09.Equals
            (xPathResolverooxml.epve()))
        {
            value = LowerCaseFunctionNames(value);
        }
        try
        {
            this.expression =
                XPathExpression.Compile(value, new NamespaceResolver(namespaceManager));
        }
        catch (XPathException)
        {
           // A compile failure is reported through ThrowHelper.ThrowError51 in place of the
           // XPathException.
           ThrowHelper.ThrowError51();
        }
    }

    private string LowerCaseFunctionNames(string value) {
        StringBuilder result = StringBuilderPool.Rent();
        if (!string.IsNullOrEmpty(value))
        {
            WrapperNode2 root = new GrammarParser(new wgf(new GrammarLexer(new TextScanner2(value)))).Parse();
            // position marks the first character not yet copied, and end offsets include their
            // last character, hence the + 1. If a matching node spans 0 to 4 in "COUNT(x)",
            // "count" is appended, position becomes 5, and "(x)" is copied after the loop.
            int position = 0;
            if (root.IsNull())
            {
                foreach (WrapperNode2 node in root.gjtz())
                {
                    if (node.ChildCount() == 23)
                    {
                        result.Append(value, position, ((SourceSpan)(object)node.InnerValue()).GetStartOffset() - position);
                        result.Append(node.TextValue().ToLowerInvariant());
                        position = ((SourceSpan)(object)node.InnerValue()).GetEndOffset() + 1;
                    }
                }
                if (position != value.Length)
                {
                    result.Append(value, position, value.Length - position);
                }
            }
            else
            {
                // When root.IsNull() is false, the root stands for the whole text and is
                // lower-cased only if it passes the same ChildCount() == 23 test.
                result.Append(root.ChildCount() == 23 ? root.TextValue().ToLowerInvariant() : root.TextValue());
            }
        }
        // The text is read before the builder goes back to the pool, since a returned builder may
        // be reused; a null or empty value gives an empty string.
        string text = result.ToString();
        StringBuilderPool.Return(result);
        return text;
    }

    public IXPathResult EvaluateFilter(Node4 context, ArgumentsInfo xpathResolver, object functionContext)
     {
        Node4 xsltContext = context;
        return new XPathResultAdapter(
            new DocumentNodeNavigator(xsltContext, this.document).
             Evaluate(this.expression), xpathResolver, expression.ReturnType, this.document);
    }
}
