/*
 * Transforms an XmlNode into a TransformResult; instances can be cloned and merged with another.
 */
using System.Xml;

interface INodeTransformer
{
    INodeTransformer Clone();
    INodeTransformer Merge(INodeTransformer other);
    TransformResult Transform(System.Xml.XmlNode node);
}
