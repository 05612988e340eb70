/// <summary>
/// Contract for an object that exposes a hyperlink string that can be read and written.
/// </summary>
internal interface IHyperlinkHolder
{
    string Hyperlink { get; set; }
}
