/*
 * Runs selector queries under a node, looks up an element's ready state, and registers style
 * sheets.
 */
using DraneZo;

internal interface IResolver
{
	neq QuerySelectorAll(string p0, ChildNode p1);

	Element3 QuerySelector(string p0, ChildNode p1);

	IReadyState GetReadyState(Element3 p0);

	void AddStyleSheet(ICssStyleSheet p0, string p1);
}
