/// <summary>
/// Two markup formats, XHTML and HTML5, with Xhtml as zero.
/// </summary>
internal enum MarkupFormat
{
	Xhtml,
	Html5
}
