/*
 * Contract for a disposable, cloneable document session that exposes its document, element, styles
 * and renderer, keeps active and complete flags, reports bounding rectangles, and tries to load
 * tile data under a cancellation token.
 */
using System;
using System.Drawing;
using System.Threading;

internal interface IDocumentSession2 : IReadSession, IDisposable, ResolvedElement
{
	IDocumentSession2 Clone();

	NamespaceScope GetDocument();

	IComputedStyleProvider GetContext();

	DomElement GetLocation();

	ICSSStyleDeclaration GetStyle();

	bool IsActive();

	void SetActive(bool active);

	IComputedStyle GetRenderer();

	SessionInput GetInput();

	SessionInput GetOutput();

	IImageFactory GetResult();

	RectangleF GetBounds(bool includeMargins);

	RectangleF GetClipBounds();

	RectangleF GetViewBounds();

	bool TryLoad(SessionConfig config, LoadRequest request, out byte[] data, out TileBuffer buffer, CancellationToken cancellationToken);

	bool IsComplete();

	void SetComplete(bool complete);
}
