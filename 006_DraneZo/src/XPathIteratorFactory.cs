/*
 * Picks the iterator class for an XPath node kind, passing on the value and the result type. Some
 * kinds share a class: Comment with All, Whitespace with ProcessingInstruction, and Text with
 * SignificantWhitespace; only the last pair also receives the document context.
 */
using System.Xml.XPath;

internal abstract class XPathIteratorFactory
{
    #region Public Methods

    public static XPathIteratorFactory CreateIterator(object value, XPathNodeKind kind,
        XPathResultType resultType, DocumentContext context)
    {
        switch (kind)
        {
            case XPathNodeKind.Attribute:
                return new NodeSetIterator(value, resultType);
            case XPathNodeKind.Element:
                return new XPathNumber(value, resultType);
            case XPathNodeKind.Namespace:
                return new StringIterator(value, resultType);
            case XPathNodeKind.Comment: case XPathNodeKind.All:
                return new TypedIterator(value, resultType);
            case XPathNodeKind.Whitespace: case XPathNodeKind.ProcessingInstruction:
                return new TypedListIterator(value, resultType);
            case XPathNodeKind.Text: case XPathNodeKind.SignificantWhitespace:
                return new ParameterizedIterator(value, resultType, context);
        }

        // Kinds not listed above give null rather than an iterator.
        return null;
    }
    #endregion
}
