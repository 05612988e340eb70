/// <summary>
/// Layout pass that lays out a list of items under options and accepts appended elements, flush
/// calls and finish calls.
/// </summary>
internal interface ILayoutPass
{
	void Layout(System.Collections.Generic.List<ILayoutItem> pLinkRects, ILayoutOptions destination);
	void Append(IVisualElement p);
	void Flush();
	void Finish();
}
