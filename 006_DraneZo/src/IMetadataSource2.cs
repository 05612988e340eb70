/// <summary>
/// Source that exposes a version number, header bytes and a long length.
/// </summary>
internal interface IMetadataSource2
{
    int GetVersion();

    byte[] GetHeader();

    long GetLength();
}
