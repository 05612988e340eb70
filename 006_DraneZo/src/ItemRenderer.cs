/*
 * Renders one chart item: it sizes the output from the context, has the painter draw the item,
 * closes the path and disposes the context.
 */
#pragma warning disable 1591

using System;
using System.Threading;

/// <summary>
/// Renders a chart item with its document context.
/// </summary>
internal sealed class ItemRenderer : RenderBase3
{
    private readonly Painter _text;
    private readonly ChartOptions _fontStorage;
    private readonly Tuple<ChartExporter.Item, IDocumentContext> _element;
    internal ItemRenderer(Tuple<ChartExporter.Item, IDocumentContext> arg1, TraversalBase arg2, Painter arg3, ChartOptions arg4)
        : base(arg2)
    {
        this._element = arg1;
        this._text = arg3;
        this._fontStorage = arg4;
    }

    public override void Render(IRenderContext arg1, CancellationToken arg2)
    {
        // Cancellation is checked only once, before any drawing starts.
        arg2.ThrowIfCancellationRequested();
        var structure = this._element.Item1;
        var renderer = this._element.Item2;
        // GetLabel supplies the width and GetHint the height.
        arg1.SetSize(new System.Drawing.SizeF((float)renderer.GetLabel(), (float)renderer.GetHint()));
        this._text.Paint(renderer, structure, false, this._fontStorage);
        arg1.EndPath();
        // The context is disposed here, so it cannot be used after Render.
        renderer.Dispose();
    }
}
