/// <summary>
/// COM-visible reader producing one result from a source through Read.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComAttributeTag((AttributeTag)1)]
internal interface IDocumentReader {
    trz Read(kgh source);
}
