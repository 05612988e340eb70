/*
 * Disposable renderer that draws a GraphicsPath onto a Graphics surface.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathRenderer : IDisposable
{
    void Draw(Graphics graphics, GraphicsPath path);
}
