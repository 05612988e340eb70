/*
 * Disposable render session with a painter, a settable graphics state, a stack of styled nodes and
 * a check named IsBalanced.
 */
using System;
using System.Collections.Generic;

internal interface IRenderSession2 : IDisposable
{
	ITextRenderer2 GetPainter();

	GraphicsState GetState();

	void SetState(GraphicsState state);

	bool IsBalanced();

	Stack<IStyledNode> GetStateStack();
}
