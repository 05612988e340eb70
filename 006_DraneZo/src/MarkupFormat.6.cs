/// <summary>
/// Markup output choice: Xhtml as the zero default, or Html5.
/// </summary>
internal enum MarkupFormat
{
	Xhtml = 0,
	Html5 = 1
}
