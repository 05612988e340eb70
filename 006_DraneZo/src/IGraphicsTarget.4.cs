/*
 * Disposable drawing target that combines node, stroke and glyph roles with a settable IPathCursor
 * brush and a PointF location.
 */
using System.Drawing;

#nullable disable
#pragma warning disable CS1591
internal interface IGraphicsTarget : IGraphicsNode, IStrokeSurface, Glyph, System.IDisposable
{
  IPathCursor GetBrush();

  void SetBrush(IPathCursor brush);

  PointF GetLocation();

  void SetLocation(PointF location);
}
