/*
 * Exposes a System.Drawing Brush and a readable, settable Drawing2D Matrix on top of BrushPaint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

interface IBrushProvider : BrushPaint
{
  Brush NativeBrush { get; }

  Matrix TransformMatrix { get; set; }
}
