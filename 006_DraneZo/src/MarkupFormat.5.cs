/// <summary>
/// Two formats, with Xhtml as 0 and therefore the default value.
/// </summary>
internal enum MarkupFormat
{
    Xhtml,
    Html5
}
