/*
 * Sums the lengths of a path's straight and curved segments as the base walker calls back, then
 * converts the total to another unit.
 */
using System.Drawing;
using System.Linq;
/// <summary>
/// currentPoint holds the last position between callbacks. CloseFigure adds the edge back to
/// figureStart, so a unit square closed after three lines measures 4.
/// </summary>
internal sealed class PathLengthMeasurer:vjj{private PointF currentPoint;private PointF figureStart;private double length;internal float MeasureLength(StateValue path){length=0d;fnmt(path.ToList());return(float)UnitConverter4.egfp(length).ckui(Unit.fjbe);}protected override void BeginFigure(PointF point){currentPoint=point;figureStart=point;}protected override void __n7cbac6873ccd8182fdc1d518(PointF point){length+=TransformBuilder.bziz(currentPoint,point);currentPoint=point;}protected override void CloseFigure(){length+=TransformBuilder.bziz(currentPoint,figureStart);currentPoint=figureStart;}protected override void CurveTo(PointF control1,PointF control2,PointF end){length+=TransformBuilder.bzjb(currentPoint,control1,control2,end);currentPoint=end;}}
