/*
 * Content element, style context and node that exposes its graphics context, annotation host and
 * wnp layout.
 */
using System.Drawing.Drawing2D;

#pragma warning disable
// ReSharper disable All
internal interface IDocumentCore : IContentElement, IStyleContext2, IDocumentNode
{
    IGraphicsContext7 GetGraphicsContext();
    IAnnotationHost GetAnnotationHost();
    wnp GetLayout();
}
