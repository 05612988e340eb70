/*
 * Draws lines, rectangles, connectors and patterns between DOM nodes and fills regions. Pushing a
 * path returns an IDisposable, so the push can be scoped with using.
 */
using System;

#pragma warning disable CS1591
internal interface IRenderTarget
{
	void DrawLine(DomNode start, DomNode end);

	void DrawRectangle(DomNode node);

	void DrawConnector(DomNode start, DomNode end, NodeSource source, bool isDashed);

	void DrawPattern(DomNode node, NodeSource source);

	void FillRegion(DomNode node);

	IDisposable PushPath(IPathOperations path);
}
#pragma warning restore CS1591
