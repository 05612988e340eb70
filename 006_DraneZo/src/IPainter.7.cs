/*
 * Disposable session that draws style declarations, exposes its state, resets and flushes.
 */
using System;

internal interface IPainter : ISession, IDisposable
{
	void Draw(CssStyleDeclaration declaration);

	ICssStyleDeclaration GetState();

	void Reset();

	void Reset(IRevision revision);

	void Flush();
}
