/*
 * GetPen returns a JsValueKind2 and GetBrush returns an ArrayDimension.
 */
using System.IO.Compression;

internal interface IPaintSource
{
  JsValueKind2 GetPen();

  ArrayDimension GetBrush();
}
