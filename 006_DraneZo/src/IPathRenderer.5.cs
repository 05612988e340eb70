/*
 * Draws a GraphicsPath onto a System.Drawing Graphics and is disposable.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathRenderer : IDisposable
{
  void DrawPath(Graphics graphics, GraphicsPath path);
}
