/*
 * Batch drawing callbacks that take ChildNode values for lines, points, edges, shapes and labels.
 * Edges and shapes also take an ElementSpec, and edges take a closed flag. BeginScope opens an
 * IDisposable scope for an IConnector.
 */
using System;

internal interface IBatchRenderer
{
	void DrawLine(ChildNode start, ChildNode end);

	void DrawPoint(ChildNode point);

	void DrawEdge(ChildNode start, ChildNode end, ElementSpec spec, bool closed);

	void DrawShape(ChildNode node, ElementSpec spec);

	void DrawLabel(ChildNode node);

	IDisposable BeginScope(IConnector connector);
}
