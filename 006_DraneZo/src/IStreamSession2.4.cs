/*
 * A disposable transform state and layout node with a settable open flag.
 */
using System;

internal interface IStreamSession2 : ITransformState, LayoutNode, IDisposable
{
	bool IsOpen();

	void SetOpen(bool value);
}
