/// <summary>
/// Image description made of a count, a depth, and format and compression names.
/// </summary>
internal interface IImageInfo
{
    int GetCount();
    int GetDepth();
    string GetFormat();
    string GetCompression();
}
