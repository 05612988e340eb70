/*
 * Receives drawing calls for lines, points, curves, fills and clips on document nodes; BeginScope
 * returns an IDisposable, so callers can wrap work in a using block.
 */
using System;

#nullable disable
internal interface IDrawingSink
{
  void DrawLine(
    DocumentNode p0,
    DocumentNode p1);

  void DrawPoint(DocumentNode p0);

  void DrawCurve(
    DocumentNode p0,
    DocumentNode p1,
    Document4 p2,
    bool p3);

  void FillShape(DocumentNode p0, Document4 p1);

  void ClipShape(DocumentNode p0);

  IDisposable BeginScope(
    IShapeEditor p0);
}
