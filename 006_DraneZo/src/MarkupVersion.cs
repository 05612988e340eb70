/// <summary>
/// Two markup flavors. Xhtml is 0, so a default MarkupVersion is Xhtml.
/// </summary>
internal enum MarkupVersion
{
	Xhtml,
	Html5
}
