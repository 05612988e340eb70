/// <summary>
/// Markup flavour: Xhtml is 0 and the default, and Html5 is 1.
/// </summary>
internal enum MarkupFormat
{
	Xhtml,
	Html5
}
