/*
 * Drawing command contract over DOM nodes for lines, paths, curves with a closed flag, fills and
 * clipping; BeginGroup returns an IDisposable, so a group can be scoped with using.
 */
using System;

internal interface IGraphicsCommands
{
	void DrawLine(DomNode start, DomNode end);

	void DrawPath(DomNode path);

	void DrawCurve(DomNode start, DomNode end, DomDocument document, bool closed);

	void FillShape(DomNode shape, DomDocument document);

	void ClipRegion(DomNode region);

	IDisposable BeginGroup(GroupStyle style);
}
