using System.Xml.XPath;

/// <summary>Holds the node iterator produced by an XPath evaluation.</summary>
internal sealed class ParameterizedIterator : XPathIteratorFactory
{
    #region Fields

    private readonly System.Xml.XPath.XPathNodeIterator iterator;

    #endregion

    #region Public Methods And Constructors

    /// <summary>Stores the node set result.</summary>
    /// <param name="node">The value.</param>
    /// <param name="resultType">The result type.</param>
    /// <param name="context">The document context.</param>
    internal ParameterizedIterator(object node, System.Xml.XPath.XPathResultType resultType, DocumentContext context)
    {
        if (resultType != System.Xml.XPath.XPathResultType.NodeSet)
        {
            ErrorHelper.ThrowEmptyFormatted();
            return;
        }

        this.iterator = node as System.Xml.XPath.XPathNodeIterator;
    }

    /// <summary>Gets the node iterator.</summary>
    /// <returns></returns>
    public override System.Xml.XPath.XPathNodeIterator Iterator()
    {
        return this.iterator;
    }

    #endregion
}
