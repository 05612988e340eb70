/// <summary>
/// Holds a target element and a list of path figures. Works out the centre of the box that bounds
/// every point in those figures.
/// </summary>
internal sealed class PathGroup { private Element target;
private System.Collections.Generic.List<PathFigure> paths =new System.Collections.Generic.List<PathFigure>(); public PathGroup() {}
public Element GetTarget() { return target; }
public void SetTarget(Element e) { target=e; }
public System.Collections.Generic.List<PathFigure> GetPaths() { return paths; }
public void SetPaths(System.Collections.Generic.List<PathFigure> e) { paths=e; }
/// <summary>
/// Bounds start at the first figure's first point, so that figure must contain a point. With no
/// figures, the result stays (0,0).
/// </summary>
public PathPoint GetCenter () { PathPoint point; int index; double minX,maxX,minY,maxY; PathPoint center=new PathPoint(0d,0d); double centerX=0d; double centerY=0; if((paths.Count>= 1)) { minX=paths[0].wna()[0].ihx(); maxX=paths[0].wna()[0].ihx(); minY=paths[0].wna()[0].ihy(); maxY=paths[0].wna()[0].ihy(); foreach(PathFigure figure in paths ) { for (index=0;(index<figure.wna().Count); index++ ) { point=figure.wna()[index]; if((point.ihx() < minX)) { minX = point.ihx(); } if((point.ihx() > maxX)) { maxX = point.ihx(); } if((point.ihy() < minY)) { minY = point.ihy(); } if((point.ihy() > maxY)) { maxY = point.ihy(); } }
}
// Midpoints of the ihx and ihy ranges: points (0,0) and (4,2) give (2,1).
centerX=((minX+maxX)/2); centerY=((minY+maxY)/2); center=new PathPoint(centerX,centerY); }
return  center; } }
