/// <summary>
/// Converter from XmlNode to TransformedNode that can be cloned and merged with another
/// transformer; Merge returns an INodeTransformer.
/// </summary>
internal interface INodeTransformer
{
    INodeTransformer Clone();
    INodeTransformer Merge(INodeTransformer other);
    TransformedNode Convert(System.Xml.XmlNode node);
}
