/// <summary>
/// Markup output choice, where Xhtml is zero and therefore the default.
/// </summary>
internal enum MarkupFormat : int {
	Xhtml = 0,
	Html5 = 1,
}
