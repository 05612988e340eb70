/// <summary>
/// Header fields: short flags, offset, size, kind, index, length, and named info.
/// </summary>
internal interface IMetadataHeader {
    short GetFlags();
    int GetOffset();
    int GetSize();
    string GetKind();
    int GetIndex();
    int GetLength();
    INamedItem3 GetInfo();
}
