/*
 * Rendering options with a string indexer returning pax. Getter and setter pairs cover the locked,
 * rendering, printing and preview flags and the RenderingOptions. IsEnabled and Name have no
 * setters, and the many Render overloads each return an IDocumentCanvas.
 */
using System.Collections.Generic;
using DraneZo;

internal interface PdfOptions
{
	pax this[string p0] { get; }

	bool IsEnabled();

	string Name();

	bool IsLocked();

	void SetLocked(bool p0);

	bool IsRendering();

	void SetRendering(bool p0);

	RenderingOptions RenderingOptions();

	void SetRenderingOptions(RenderingOptions p0);

	bool IsPrinting();

	void SetPrinting(bool p0);

	bool IsPreview();

	void SetPreview(bool p0);

	IDocumentCanvas Render(IPdfDocument p0, IDocumentObject2 p1, IEncodingProvider p2);

	/// <summary>
	/// Takes the same inputs as the overload above and also returns a dsy through out.
	/// </summary>
	IDocumentCanvas Render(IPdfDocument p0, IDocumentObject2 p1, IEncodingProvider p2, out dsy p3);

	/// <summary>
	/// Each BeginRender overload takes the same arguments as one of the Render overloads but
	/// returns an IAsyncResult instead of a canvas.
	/// </summary>
	System.IAsyncResult BeginRender(IPdfDocument p0, IDocumentObject p1, IFontResourceMap p2, IEncodingProvider p3, IMatrix p4);

	IDocumentCanvas Render(IPdfDocument p0, IDocumentObject p1, IFontResourceMap p2, IEncodingProvider p3, IMatrix p4);

	IDocumentCanvas Render(List<pax> p0, dsy p1);

	/// <summary>
	/// Its List&lt;pax&gt; result is the type that Render(List&lt;pax&gt;, dsy) accepts.
	/// </summary>
	List<pax> Collect(IDocumentObject p0, IDomNode p1);

	System.IAsyncResult BeginRender(IPdfDocument p0, IDocumentObject p1, IFontResourceMap p2, dsy p3);

	IDocumentCanvas Render(IPdfDocument p0, IDocumentObject p1, IFontResourceMap p2, dsy p3);

	System.IAsyncResult BeginRender(IPdfDocument p0, IDocumentObject2 p1, dsy p2);

	IDocumentCanvas Render(IPdfDocument p0, IDocumentObject2 p1, dsy p2);
}
