/// <summary>
/// Fluent path builder: every method returns an IPathBuilder2, so calls chain. Drawing commands
/// take double coordinates with the end point x, y last. Translate, Scale, Rotate, Skew, Clear,
/// Clone, Normalize and Build take no arguments.
/// </summary>
internal interface IPathBuilder2 : IObjectFactory2 {
  IPathBuilder2 CurveTo(double x1, double y1, double x, double y);
  IPathBuilder2 LineTo(double x, double y);
  IPathBuilder2 MoveTo(double x, double y);
  IPathBuilder2 CubicTo(double x1, double y1, double x2, double y2, double x, double y);
  IPathBuilder2 QuadTo(double x1, double y1, double x, double y);
  IPathBuilder2 ArcTo(double x1, double y1, double x, double y);
  IPathBuilder2 Close();
  IPathBuilder2 Reverse();
  IPathBuilder2 Flatten();
  IPathBuilder2 Simplify();
  IPathBuilder2 Translate();
  IPathBuilder2 Scale();
  IPathBuilder2 Rotate();
  IPathBuilder2 Skew();
  IPathBuilder2 Clear();
  IPathBuilder2 Clone();
  IPathBuilder2 Normalize();
  IPathBuilder2 Build();
}
