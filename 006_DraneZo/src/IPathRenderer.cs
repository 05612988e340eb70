/*
 * Disposable renderer that takes a System.Drawing Graphics and a GraphicsPath in one Render call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathRenderer : IDisposable
{
    void Render(Graphics p0, GraphicsPath p1);
}
