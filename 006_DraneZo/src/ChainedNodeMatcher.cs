/// <summary>
/// Chains node converters: Convert returns its matcher's result when the matcher accepts the node,
/// and otherwise hands the node to the next converter, which Merge stores and Clone returns. The
/// constructor rejects a null matcher, and Merge returns this so links can be joined.
/// </summary>
internal sealed class ChainedNodeMatcher : IXmlNodeConverter
{
    private readonly INode2 matcher;

    private IXmlNodeConverter next;

    public ChainedNodeMatcher(INode2 nodeMatcher)
    {
        bool isMissing = nodeMatcher == null;
        if (isMissing)
        {
            throw new System.ArgumentNullException(ResourceStrings.gjzz(1336379573u));
        }
        matcher = nodeMatcher;
    }

    public IXmlNodeConverter Clone()
    {
        return next;
    }

    public IXmlNodeConverter Merge(IXmlNodeConverter converter)
    {
        next = converter;
        return this;
    }

    public jst Convert(System.Xml.XmlNode node)
    {
        bool matches = matcher != null && matcher.__n3e03d36a5d4e665be4a11b79(node);
        jst result;
        if (matches)
        {
            result = matcher.__n7a6102b55bd8defa6579a14e();
        }
        else
        {
            bool hasNext = Clone() != null;
            if (hasNext)
            {
                result = Clone().Convert(node);
            }
            else
            {
                // When no converter matches and none follows, the result falls back to (jst)4.
                result = (jst)4;
            }
        }
        return result;
    }
}
