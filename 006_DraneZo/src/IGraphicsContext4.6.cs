/*
 * Graphics context exposing builders and helpers for the pen, transform, font, path, clipping,
 * image and text.
 */
using System.Collections.Generic;

using DraneZo.Text;

internal interface IGraphicsContext4
{
    IDocumentHost2 GetPen();
    ITextDrawing GetTransform();
    ngn GetFont();
    IShapeChain GetPath();
    IPathBuilder GetPathBuilder();
    IStyleBuilder GetClip();
    IShapeBuilder GetImage();
    IBuilder GetText();
    /// <summary>
    /// WithSmoothing and WithSources return an IDocumentHost2, the same type that GetPen returns.
    /// </summary>
    IDocumentHost2 WithSmoothing(bool flag);
    IDocumentHost2 WithSources(List<IStreamSource3> list);
}
