/// <summary>
/// Visits a stylesheet holder and measures a tree path, optionally to a given depth.
/// </summary>
internal interface ITreeNavigator
{
	void Visit(IHasStyleSheets target);

	ITextMetrics Measure(TreePath path);

	ITextMetrics Measure(TreePath path, int depth);
}
