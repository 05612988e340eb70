/*
 * Disposable painter that renders a GraphicsPath onto a given Graphics surface.
 */
using System;
using System.Drawing.Drawing2D;

internal interface IGraphicsPainter : System.IDisposable {
    void PaintPath(System.Drawing.Graphics graphics, System.Drawing.Drawing2D.GraphicsPath path);
}
