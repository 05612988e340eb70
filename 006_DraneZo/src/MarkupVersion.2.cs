/// <summary>
/// Two markup flavours; Xhtml is 0, so it is the default value.
/// </summary>
internal enum MarkupVersion
{
  Xhtml,
  Html5,
}
