/*
 * Per-page rendering context that gives access to the document, renderer, options, style, bounds
 * and transforms, plus the page, content and media rectangles. It carries dirty and ready flags
 * with setters, can be cloned, and is disposable.
 */
using System;
using System.Drawing;
using System.Threading;

internal interface IPageContext2 : IScopeHolder, IDisposable, Result
{
	IPageContext2 Clone();

	InsertRule GetDocument();

	IWindowView GetRenderer();

	Element4 GetOptions();

	ICssStyleDeclaration GetStyle();

	bool IsDirty();

	void SetDirty(bool dirty);

	IGraphicsContext GetBounds();

	nib GetBaseTransform();

	nib GetTransform();

	IImageRenderer GetResult();

	RectangleF GetRectangle(bool clip);

	RectangleF GetContentRect();

	RectangleF GetMediaRect();

	/// <summary>
	/// TryRenderImage follows the Try pattern: it returns a bool and passes the image bytes and
	/// format back through out parameters, and it can be cancelled by token.
	/// </summary>
	bool TryRenderImage(Operand operand, vhi source, out byte[] data, out tpm format, CancellationToken cancellationToken);

	bool IsReady();

	void SetReady(bool ready);
}
