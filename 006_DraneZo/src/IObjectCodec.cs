/// <summary>
/// Declares read probes, a TryRead yielding an IDocumentNode, a Write call, a comparer and an
/// enabled flag for one PdfObjectKind.
/// </summary>
internal interface IObjectCodec {
    INodeComparer GetComparer();
    PdfObjectKind GetObjectKind();
    bool CanRead(IBinaryReader reader);
    bool CanRead(byte[] data);
    bool Write(IBinaryWriter writer);
    bool TryRead(byte[] data, IBinaryReader reader, out IDocumentNode node);
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
