/*
 * Compiles an XPath 1.0 string once and evaluates it against document nodes. Unless the context
 * model is DotNet or Sdk, the constructor first rewrites the expression with Correct, which
 * lowercases every name token and copies all other text unchanged. Evaluate wraps a node in a
 * DocumentNavigator, runs the compiled expression and passes the raw value, the node kind and the
 * expression's return type on to XPathQueryResult.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;

/// <summary>Represents a compiled XPath 1.0 expression.</summary>
internal sealed class XPathQuery : BrushBase4, IXPathExpression
{
    #region Constructors

    /// <summary>Constructor.</summary>
    /// <param name="expr">The value.</param>
    /// <param name="context">The document context.</param>
    /// <param name="resolver">The namespace resolver.</param>
    public XPathQuery(string expr, DocumentContext context, IXPathNamespaceResolver resolver)
    {
        this.context = context;
        if (!AttributeNames.Models.DotNet.Equals(context.GetModel()))
        {
            if (!AttributeNames.Models.Sdk.Equals(context.GetModel()))
            {
                expr = Correct(expr);
            }
        }

        try
        {
            this.expression = System.Xml.XPath.XPathExpression.Compile(expr, new XmlNamespaceResolverAdapter(resolver));
        }
        catch (XPathException)
        {
            // A compile failure is rethrown through the shared error helper, so callers never see
            // the XPathException itself.
            ErrorHelper.ThrowErrorCode51();
        }
    }

    private string Correct(string expr)
    {
        StringBuilder xpathExpr = StringBuilderPool.Acquire();

        // A null or empty expression produces an empty string.
        if (!string.IsNullOrEmpty(expr))
        {
            SourceNode root = new XPathTokenReader(new XPathTokenFilter(new XPathLexer(new CharBufferBase(expr)))).ReadAll();

            int start = 0;
            if (root.HasChildren())
            {
                foreach (SourceNode token in root.GetChildren())
                {
                    if (token.GetKind() == NCNameTokenKind)
                    {
                        // Copies the text between the previous token and this one verbatim; token
                        // ends are inclusive, hence the plus one. E.g. "A/B" with tokens at 0..0
                        // and 2..2 appends "" and "a", sets start to 1, then appends "/" and "b",
                        // ending with start 3.
                        xpathExpr.Append(expr, start, token.GetSpan().GetStart() - start);
                        xpathExpr.Append(token.GetText().ToLowerInvariant());
                        start = token.GetSpan().GetEnd() + 1;
                    }
                }

                // Appends whatever follows the last name token; if no child was a name token,
                // start is still 0 and the whole expression is copied.
                if (start != expr.Length)
                {
                    xpathExpr.Append(expr, start, expr.Length - start);
                }
            }
            else
            {
                // Single NCName
                xpathExpr.Append(root.GetKind() == NCNameTokenKind ? root.GetText().ToLowerInvariant() : root.GetText());
            }
        }


        string result = xpathExpr.ToString();

        // The builder goes back to the pool only after ToString, since its contents are lost once
        // released.
        StringBuilderPool.Release(xpathExpr);

        return result;
    }

    #endregion

    #region Methods

    /// <summary>Evaluates the expression against the given node.</summary>
    /// <param name="node">The node.</param>
    /// <param name="nodeKind">The node kind.</param>
    /// <param name="state">The state.</param>
    /// <returns></returns>
    public IXPathResult Evaluate(Node3 node, XPathNodeKind nodeKind, object state)
    {
        object evaluated = new DocumentNavigator(node, this.context).Evaluate(this.expression);

        return new XPathQueryResult(evaluated, nodeKind, expression.ReturnType, this.context);
    }

    #endregion

    #region Fields(Private)

    /// <summary>
    /// The token kind that Correct lowercases.
    /// </summary>
    private const int NCNameTokenKind = 23;

    private readonly System.Xml.XPath.XPathExpression expression;

    private readonly DocumentContext context;

    #endregion

}
