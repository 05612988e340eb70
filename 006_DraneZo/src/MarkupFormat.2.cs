/// <summary>
/// Chooses between Xhtml (0) and Html5 (1) markup.
/// </summary>
internal enum MarkupFormat
{
    Xhtml = 0,
    Html5 = 1
}
