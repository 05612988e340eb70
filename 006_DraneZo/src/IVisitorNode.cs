/*
 * Node that takes path renderers and child nodes, checks for or removes a RenderContext2 with bool
 * results, and returns a copy of itself.
 */
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal interface IVisitorNode
{
	void Add(IPathRenderer renderer);

	void Add(IVisitorNode node);

	bool Contains(RenderContext2 context);

	bool Remove(RenderContext2 context);

	IVisitorNode Copy();
}
