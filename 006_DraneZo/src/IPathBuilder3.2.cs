/*
 * Fluent path builder where every method returns the builder, so segments, rectangles and
 * whole-path steps chain in one expression. Segment and rectangle calls take double coordinates;
 * whole-path steps such as Flatten, Simplify, Reverse, Build and Commit take no arguments.
 */
using DraneZo.Text;

internal interface IPathBuilder3 : IDocumentFactory  {
  IPathBuilder3 AddRect ( double     x, double     y, double     width, double     height ) ; 
  IPathBuilder3 LineTo ( double     x, double     y                                ) ; 
  IPathBuilder3 MoveTo ( double     x, double     y                                ) ; 
  /// <summary>
  /// CubicTo takes three x, y pairs, six doubles in all.
  /// </summary>
  IPathBuilder3 CubicTo ( double     x1, double     y1, double     x2, double     y2, double     x3, double     y3 ) ; 
  /// <summary>
  /// ArcTo takes two points only, with no radius or angle arguments.
  /// </summary>
  IPathBuilder3 ArcTo ( double     x1, double     y1, double     x2, double     y2 ) ; 
  /// <summary>
  /// QuadTo takes the control point before the end point, by its parameter order.
  /// </summary>
  IPathBuilder3 QuadTo ( double     controlX, double     controlY, double     x, double     y ) ; 
  IPathBuilder3 ClosePath (                                            ) ; 
  IPathBuilder3 Reset (                                            ) ; 
  IPathBuilder3 Stroke (                                            ) ; 
  IPathBuilder3 Fill (                                            ) ; 
  IPathBuilder3 Flatten (                                            ) ; 
  IPathBuilder3 Simplify (                                            ) ; 
  IPathBuilder3 Reverse (                                            ) ; 
  /// <summary>
  /// Transform takes no matrix argument.
  /// </summary>
  IPathBuilder3 Transform (                                            ) ; 
  IPathBuilder3 Duplicate (                                            ) ; 
  IPathBuilder3 Normalize (                                            ) ; 
  IPathBuilder3 Build (                                            ) ; 
  IPathBuilder3 Commit (                                            ) ; 
}
