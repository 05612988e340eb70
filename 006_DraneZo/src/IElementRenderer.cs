/// <summary>
/// Renders Element6 or DocumentContext arrays to an IRenderContext within an IDisposable session
/// object obtained from BeginSession. A caller therefore needs a session before any Render call.
/// Overloads differ by a clip flag, a ResourceHandle2 from CreateHandle and nullable bounds, and
/// every one takes a CancellationToken.
/// </summary>
internal interface IElementRenderer
{
	System.IDisposable BeginSession();

	ResourceHandle2 CreateHandle(Element6 element, ActionResult result);

	void Render(System.IDisposable session, IRenderContext context, bool clip, ResourceHandle2 handle, System.Nullable<System.Drawing.RectangleF> bounds, System.Threading.CancellationToken cancellationToken, Element6[] elements);

	void Render(System.IDisposable session, IRenderContext context, System.Threading.CancellationToken cancellationToken, Element6[] elements);

	void Render(System.IDisposable session, IRenderContext context, bool clip, System.Threading.CancellationToken cancellationToken, Element6[] elements);

	void Render(System.IDisposable session, IRenderContext context, System.Threading.CancellationToken cancellationToken, DocumentContext[] documents);
}
