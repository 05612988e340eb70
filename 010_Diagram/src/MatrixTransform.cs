/*
 * Holds a Matrix and maps points and rectangles through it. A rectangle is mapped by transforming
 * its four corners and returning their axis-aligned bounding box. The matrix is null until
 * SetTransform is called, so the transform methods need it set first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class MatrixTransform: IBoundsProvider
{
 private Matrix transform;
 public MatrixTransform()
 {
 }
 public Matrix GetTransform()
 {
  return transform; 
 }

 public void SetTransform( Matrix matrix)
 {
  // Stores the given Matrix object itself; later changes to it affect this transform.
  transform = matrix;
 }
 
 public AnchorKind GetDefaultMode()
 {
  return ( AnchorKind) 5;
 }

 public PointF TransformPoint( PointF point)
 {
  PointF[] points;
  PointF[] buffer = new PointF[ 1];
  buffer[ 0] = point;
  points = buffer;
  // TransformPoints rewrites the array in place, so the result is read back from the same array.
  transform.TransformPoints( points);
  return points[ 0];
 }

 public RectangleF TransformRectangle( RectangleF rect)
 {
  PointF[] points;
  PointF[] corners = new PointF[ 4];
  corners[ 0] = new PointF( rect.X, rect.Y);
  corners[ 1] = new PointF( rect.X + rect.Width, rect.Y);
  corners[ 2] = new PointF( rect.X, rect.Y + rect.Height);
  corners[ 3] = new PointF( rect.X + rect.Width,  rect.Y + rect.Height);
  points = corners;
  transform.TransformPoints( points);
  // Example: a 90 degree rotation (x,y)->(-y,x) of (0,0,2,1) maps the corners to (0,0), (0,2),
  // (-1,0) and (-1,2), giving the bounds (-1,0,1,2).
  float left = Math.Min ( Math.Min( points[ 0].X, points[ 1].X), Math.Min( points[ 2].X, points[ 3].X));
  float top = Math.Min ( Math.Min( points[ 0].Y, points[ 1].Y), Math.Min( points[ 2].Y, points[ 3].Y));
  float right = Math.Max ( Math.Max( points[ 0].X, points[ 1].X), Math.Max( points[ 2].X, points[ 3].X));
  float bottom = Math.Max ( Math.Max( points[ 0].Y, points[ 1].Y), Math.Max( points[ 2].Y, points[ 3].Y));
  return new RectangleF( left, top, right - left, bottom - top);
 }
}
