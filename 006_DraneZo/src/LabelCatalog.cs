/// <summary>
/// Holds an immutable title/text string pair; a default LabelPair has both fields null.
/// </summary>
internal sealed class LabelCatalog {
	private struct LabelPair {
		internal readonly string Title;
		internal readonly string Text;
		internal LabelPair(string title, string text) {
			Title = title;
			Text = text;
		}
	}
}
