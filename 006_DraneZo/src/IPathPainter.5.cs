/*
 * A disposable painter that renders a System.Drawing GraphicsPath onto a given Graphics surface.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathPainter : IDisposable
{
    void Paint(Graphics graphics, GraphicsPath path);
}
