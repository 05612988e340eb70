/*
 * Renderer that creates a disposable output and renders an ImageSource into a given device under a
 * CancellationToken, from ElementRef scenes or HtmlDocument layers, with one overload adding a
 * parallel partitioning switch.
 */
using System;
using System.Threading;

internal interface IRenderer2
{
	IDisposable CreateOutput();

	void Render(IDisposable device, ImageSource input, CancellationToken cancellation, ElementRef[] scenes);

	void Render(IDisposable device, ImageSource input, bool parallelPartition, CancellationToken cancellation, ElementRef[] scenes);

	void Render(IDisposable device, ImageSource input, CancellationToken cancellation, HtmlDocument[] layers);
}
