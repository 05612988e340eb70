/// <summary>
/// Two markup flavours: XHTML and HTML5.
/// </summary>
internal enum MarkupVersion
{
    Xhtml,
    Html5
}
