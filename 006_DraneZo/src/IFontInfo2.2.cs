/// <summary>
/// COM-visible font description giving file name, MIME type, font name, a data stream, size and
/// shading, plus two float adjustments, ScaleBy and OffsetBy.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.All)]
internal interface IFontInfo2
{
    string FileName();
    string MimeType();
    string GetFontName();
    System.IO.Stream OpenStream();
    float GetSize();
    Shading GetShading();
    float ScaleBy(float value);
    float OffsetBy(float value);
}
