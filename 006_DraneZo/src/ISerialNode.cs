/// <summary>
/// Node that is also a content stream and a document object, exposing serial data, type and info.
/// </summary>
internal interface ISerialNode : IContentStream2, IDocumentObject, INodeBase
{
    IPageContentWriter GetSerialData();
    IFieldHolder GetSerialType();
    aamh GetSerialInfo();
}
