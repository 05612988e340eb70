/// <summary>
/// Two markup formats, where Xhtml is 0 and the default and Html5 is 1.
/// </summary>
internal enum MarkupFormat
{
    Xhtml = 0,
    Html5 = 1,
}
