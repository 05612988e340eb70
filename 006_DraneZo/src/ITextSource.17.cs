/// <summary>
/// Script-visible source offering a title, author and subject, a content stream, a width, and float
/// scale and offset helpers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.All)]
internal interface ITextSource
{
    string GetTitle();
    string GetAuthor();
    string GetSubject();
    System.IO.Stream OpenStream();
    float GetWidth();
    float Scale(float factor);
    float Offset(float value);
}
