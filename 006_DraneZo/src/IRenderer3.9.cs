/*
 * Renders onto a canvas within a session. StartRender returns the IDisposable session that each
 * Render overload takes. Overloads render element arrays, with or without a clip flag, or document
 * arrays, and each accepts a cancellation token.
 */
using System;
using System.Threading;

internal interface IRenderer3
{
	IDisposable StartRender();

	void Render(IDisposable session, IGraphicsCanvas2 canvas, CancellationToken cancellationToken, Element2[] elements);

	void Render(IDisposable session, IGraphicsCanvas2 canvas, bool clip, CancellationToken cancellationToken, Element2[] elements);

	void Render(IDisposable session, IGraphicsCanvas2 canvas, CancellationToken cancellationToken, Document3[] documents);
}
