/*
 * Linked node with settable parent and next links that can be attached to an IPainter.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

internal interface INode
{
	INode GetParent();

	void SetParent(INode parent);

	INode GetNext();

	void SetNext(INode next);

	void Attach(IPainter painter);
}
