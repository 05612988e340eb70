/*
 * Disposable drawer that draws a GraphicsPath onto a given GDI+ Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable
internal interface IPathDrawer2 : IDisposable
{
    void DrawPath(Graphics graphics, GraphicsPath path);
}
