/// <summary>
/// Reports an image's width, height, MIME type and file extension.
/// </summary>
internal interface IImageInfo
{
    int GetWidth();
    int GetHeight();
    string GetMimeType();
    string GetExtension();
}
