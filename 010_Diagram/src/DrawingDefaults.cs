/*
 * Static-only source of a fixed 1024 square bounds rectangle and a size with negative height.
 */
using System.Drawing;

internal sealed class DrawingDefaults
{
 private DrawingDefaults()
 {
 }
 public static RectangleF DefaultBounds()
 {
  return new RectangleF( 0f, 0f, 1024f, 1024f);
 }
 public static SizeF DefaultSize()
 {
  return new SizeF( 1024f, -1024f);
 }
}
