/*
 * Renders DomDocument arrays through a CancellableRenderer that BeginScope returns as an
 * IDisposable. Both Render overloads cast that scope back to CancellableRenderer, so it must come
 * from BeginScope; the first overload passes null elements.
 */
using System;
using System.Threading;

internal sealed class Renderer2 : BuilderBase, IRenderer
{
	public IDisposable BeginScope()
	{
		return new CancellableRenderer();
	}

	public void Render(IDisposable scope, IPrintSession session, CancellationToken token, params DomDocument[] documents)
	{
		((CancellableRenderer)scope).Render(session, token, null, documents);
	}

	public void Render(IDisposable scope, IPrintSession session, CancellationToken token, Element6[] elements, params DomDocument[] documents)
	{
		((CancellableRenderer)scope).Render(session, token, elements, documents);
	}
}
