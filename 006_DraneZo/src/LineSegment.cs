/*
 * Holds a line's start and end points, set once in the constructor and returned unchanged by its
 * two getters.
 */
using System.Drawing;
using System.Drawing.Imaging;
internal sealed class LineSegment:Pair6{private PointF start;private PointF end;public LineSegment(PointF start,PointF end):base(1,17){this.start=start;this.end=end;}
public PointF GetStartPoint(){return start;}
public PointF GetEndPoint(){return end;}}
