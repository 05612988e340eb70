/*
 * Path geometry with a size, an origin, a closed flag and segments. Evaluate turns a diq position
 * into a PointF, or an rzj length into a double, absolute or relative.
 */
using System.Drawing;

internal interface IPathGeometry
{
  PointF Evaluate(diq position);

  double Evaluate(rzj length, bool relative);

  void SetSize(double width, double height);

  PointF GetOrigin();

  void SetOrigin(PointF origin);

  INumberParser GetBounds();

  [xbw(true)]
  ClauseWriter GetSegments();

  [xbw(true)]
  hrb CreateSegment(pev start, qgs end);

  double GetWidth();

  double GetHeight();

  bool IsClosed();

  void SetClosed(bool closed);
}
