/// <summary>
/// Combines XMP field and XML node store contracts, and adds a query for whether to write as an
/// attribute.
/// </summary>
internal interface IAnnotatable : IXmpMetadataField, IXmlNodeStore {
    bool ShouldWriteAsAttribute();
}
