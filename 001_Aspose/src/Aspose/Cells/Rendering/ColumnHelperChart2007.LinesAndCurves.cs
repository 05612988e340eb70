/*
 * Draws one chart series as a straight polyline or as a smoothed curve from a list of screen
 * points, splitting it wherever a point is missing, is an error or interpolated value, or changes
 * border format. RenderLineByPointList is the entry point. It stores each point's position on its
 * chart point, turns points outside the clip into gaps, then walks the list building groups. On
 * the smooth path the groups go to DrawCurveByGroup, which breaks curves at steep jumps and at
 * rectangle crossings before drawing through DrawCurve. On the straight path they go to
 * DrawsLines, which thins points, splits at sharp turns and clips two-point segments through
 * FormatPointForGraphicsBound and GetDesPoints.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Collections;
namespace Aspose.Cells.Rendering
{
internal partial struct ColumnHelperChart2007
{

//--------------------------------private Functions Start----------------


internal static void RenderLineByPointList(
    AbstractGraphics g,
    SeriesRender2007 aSeries, 
    ArrayList pointList,
    IntArrayList pointIndexList,
    System.Drawing.Rectangle rect)
{
    // pointList and pointIndexList are parallel: entry j is a PointF or null, and
    // pointIndexList[j] is the series point index it came from. The clip bounds are read here,
    // before SetClip below changes them, so culling uses the caller's clip.
    RectangleF clipBounds = g.ClipBounds;
    // Holds the first chart point found; its border dash style later decides whether smoothing is
    // allowed.
    ChartPointRender2007 temChartPoint = null;

    //Remove the notneed point
    
    for(int j=0;j<pointList.Count;j++)
    {
        // Null entries are already gaps and are left as they are.
        if(pointList[j] != null)
        {
            PointF point = (PointF)pointList[j];
            ChartPointRender2007 chartPoint = aSeries.PointsInternal.getInternalChartPoint(
                (int)pointIndexList[j]);

            if(chartPoint!=null)
            {
                // Every found chart point gets its drawn location as a zero-size rectangle, even
                // when the point is culled just below.
                chartPoint.PositionRect= new RectangleF(
                    point.X,point.Y,0,0);
                if(temChartPoint==null)
                    temChartPoint=chartPoint;
            }
            
            // The point is tested at one tenth of its value against the clip bounds, e.g. (5000,
            // 300) is tested as (500, 30). A point outside becomes null, which the loops below
            // treat as a gap in the series.
            if (IsNotInRectangle(new PointF(point.X / 10f, point.Y / 10f), clipBounds))
            {
                pointList[j]=null;
            }           
        }
    }

    // Count includes null entries, so this only returns for zero or one entries. It returns before
    // g.Save, so there is no state to restore.
    if (pointList.Count < 2)
    {
        return;
    }

    // Clip and smoothing changes below are undone by g.Restore at the end of the method.
    GraphicsState s = g.Save();
    g.SetClip(rect);
    g.SetSmoothingMode(SmoothingMode.AntiAlias, true);

    // True only when the first chart point found has a dashed border.
    bool isDash = temChartPoint != null && 
        temChartPoint.BorderInternal.LineStyle.DashStyle==LineDashStyleTypeChart.Dash;

    // Smooth series take the curve path, except dashed ones with 100 or more entries, which fall
    // to the straight-line path.
    if (aSeries.Smooth && 
        (!isDash || 
        (isDash && pointList.Count < 100)))
    {
        if ( pointList.Count > 1)
        {
            // pointsSmooth is the group currently being built, and pointsSmoothAll is the run it
            // belongs to, with the group always at its end. On a border change only pointsSmooth
            // restarts, so DrawCurveByGroup can draw the new group as the tail segments of a curve
            // through the whole run and keep the curve's tangents continuous at the join.
            ArrayList pointsSmooth= new ArrayList();
            ArrayList pointsSmoothAll=new ArrayList();

            object first = null;
            ChartPointRender2007 firstChartPoint=null;
            int nextIndex=0;
            // Seeds both lists with the first entry whose chart point is absent, or valid and not
            // interpolated, and resumes after it. If that entry is null, nothing is added. If no
            // entry qualifies, nextIndex stays 0.
            for(int j=0;j<pointList.Count;j++)
            {
                ChartPointRender2007 chartPoint = aSeries.PointsInternal.getInternalChartPoint(
                    (int)pointIndexList[j]);
                if(chartPoint==null || 
                ((!chartPoint.IsXValueError && !chartPoint.YValueIsErrorNA)
                && !chartPoint.Interpolated))
                {
                    first = pointList[j];
                    firstChartPoint = chartPoint;
                    if(first!=null)
                    {
                        pointsSmooth.Add(first);							
                        pointsSmoothAll.Add(first);
                    }
                    nextIndex=j+1;
                    break;
                }
            }
            for(int i=nextIndex;i<pointList.Count;i++)
            {
                // For a plain, non-combo Line series a null entry is skipped, so the curve bridges
                // the gap. For other series a null reaches the check below and ends the group.
                if(pointList[i] == null &&
                    aSeries.Type == ChartTypeChart.Line && 
                    aSeries.NSeries.ComboSeriesType == ComboSeriesTypeChart.Not_Combo)
                {
                    continue;
                }
                object pp = pointList[i];
                ChartPointRender2007 aChartPoint = aSeries.PointsInternal.getInternalChartPoint(
                    (int)pointIndexList[i]);

                // On radar charts the last entry takes chart point 0's validity and format, as the
                // existing comment says the first point serves as the end point.
                if(i == pointList.Count - 1)
                {
                    if( aSeries.Type==ChartTypeChart.Radar ||
                        aSeries.Type==ChartTypeChart.RadarWithDataMarkers)
                    {
                        //for radar, get the first point as end point
                        aChartPoint = aSeries.PointsInternal.getInternalChartPoint(0);
                    }
                }

                // A missing chart point or a null entry is a gap. The group is drawn if it has at
                // least one segment, and both lists restart empty; firstChartPoint is kept.
                if(
                    aChartPoint==null ||
                        pp==null)
                {
                    if(pointsSmooth.Count > 1)
                    {
                        DrawCurveByGroup(
                            g,
                            firstChartPoint,
                            pointsSmooth,
                            pointsSmoothAll,rect);
                    }
                    pointsSmooth.Clear();
                    pointsSmoothAll.Clear();

                    continue;
                }

                // Error or interpolated points are skipped without ending the group, so the valid
                // points on either side are joined directly.
                if( aChartPoint!=null &&
                    (
                    !(!aChartPoint.IsXValueError && 
                    !aChartPoint.YValueIsErrorNA)
                    || aChartPoint.Interpolated)
                    )
                {
                    continue;
                }
                if(aChartPoint==null ||
                        pp==null)
                {
                    first = pp;
                    if(pointsSmooth.Count > 1)
                    {
                            DrawCurveByGroup(g,
                            firstChartPoint,
                            pointsSmooth,
                            pointsSmoothAll,rect);
                    }
                    pointsSmooth.Clear();
                    pointsSmoothAll.Clear();
                    firstChartPoint = aChartPoint;

                }
                else
                {
                    // firstChartPoint is the previous accepted point, so each segment takes the
                    // format of its end point. For example, with A and B black and C red, the
                    // group A–B is drawn black, then B–C starts a new group drawn in C's format.
                    // Only pointsSmooth is cleared, so pointsSmoothAll keeps the run for the join.
                    if(firstChartPoint!=null &&
                        !firstChartPoint.BorderInternal.IsEqualsAll(aChartPoint.BorderInternal)
                        && 
                        pointsSmooth.Count>1)
                    {
                        //connect line
                        DrawCurveByGroup(
                            g,
                            firstChartPoint,
                            pointsSmooth,
                            pointsSmoothAll,rect);
                        firstChartPoint = aChartPoint;

                        // The last point of the drawn group is repeated as the first point of the
                        // next group, so the two pieces meet.
                        PointF lastPoint = (PointF)pointsSmooth[pointsSmooth.Count-1];
                        pointsSmooth.Clear();
                        if(pp!=null)
                        {
                            pointsSmooth.Add(lastPoint);
                            pointsSmooth.Add(pp);
                            pointsSmoothAll.Add(pp);																
                            continue;
                        }
                    }

                    if (pp != null)
                    {
                        // lastPointF is the incoming point. Despite its name, lastButOnePointF is
                        // the current last point of the group.
                        PointF lastPointF = (PointF)pointList[i];

                        //If the new point nearly coincides with the last one, draw the current curve and start
                        //a new group, to avoid the error caused by very small differences. This error is very
                        //obvious if the plot area's size is abnormally large.
                        if (pointsSmooth.Count > 1)
                        {
                            PointF lastButOnePointF = (PointF)pointsSmooth[pointsSmooth.Count - 1];

                            // The tolerance is half a unit on each axis. For example, a group
                            // ending at (100.2, 50.0) and an incoming (100.6, 50.3) differ by 0.4
                            // and 0.3, so the group is drawn, both lists are cleared and the
                            // incoming point starts a fresh group.
                            if (Math.Abs(lastButOnePointF.X - lastPointF.X) < 0.5f
                                && Math.Abs(lastButOnePointF.Y - lastPointF.Y) < 0.5f)
                            {
                                DrawCurveByGroup(
                                    g,
                                    firstChartPoint,
                                    pointsSmooth,
                                    pointsSmoothAll, rect);

                                pointsSmooth.Clear();
                                pointsSmoothAll.Clear();
                            }
                        }

                        pointsSmooth.Add(pp);
                        pointsSmoothAll.Add(pp);																
                    }
                    // Keeps firstChartPoint on the last accepted point for the next border
                    // comparison.
                    firstChartPoint = aChartPoint;
                }
            }

            // Draws what remains after the loop; a single leftover point draws nothing.
            if(pointsSmooth.Count > 1)
            {
                DrawCurveByGroup(
                    g,
                    firstChartPoint,
                    pointsSmooth,
                    pointsSmoothAll,rect);
            }
        }
    }
    else
    {
        if ( pointList.Count > 1)
        {
            // Mirrors the smooth path with a single list and compares borders with IsEquals
            // instead of IsEqualsAll.
            ArrayList pointsDraws= new ArrayList();
            object first = null;
            ChartPointRender2007 firstChartPoint=null;

            int nextIndex=0;
            // Uses the same seeding rule, but a valid first point with X below Int16.MinValue
            // (-32768) is passed over and the search goes on, so the line starts at the next valid
            // point.
            for(int j=0;j<pointList.Count;j++)
            {
                ChartPointRender2007 chartPoint = aSeries.PointsInternal.getInternalChartPoint(
                    (int)pointIndexList[j]);
                if(chartPoint==null || 
                    ((!chartPoint.IsXValueError && !chartPoint.YValueIsErrorNA)
                    && !chartPoint.Interpolated))
                {
                    first = pointList[j];
                    //skip points lying far outside the drawable range
                    if(first!=null && ((System.Drawing.PointF)first).X < System.Int16.MinValue)
                    {
                        continue;
                    }
                    firstChartPoint = chartPoint;
                    if(first!=null)
                    {
                        pointsDraws.Add(first);							
                    }
                    nextIndex=j+1;
                    break;
                }
            }
            
            // There is no Line-type null skip here, so every null entry with no error status ends
            // the current polyline.
            for(int i=nextIndex;i<pointList.Count;i++)
            {
                object pp = pointList[i];
                ChartPointRender2007 aChartPoint = aSeries.PointsInternal.getInternalChartPoint(
                    (int)pointIndexList[i]);

                if(i == pointList.Count - 1)
                {
                    if( aSeries.Type==ChartTypeChart.Radar ||
                        aSeries.Type==ChartTypeChart.RadarWithDataMarkers)
                    {
                        //for radar, get the first point as end point
                        aChartPoint = aSeries.PointsInternal.getInternalChartPoint(0);
                    }
                }
                // Error and interpolated points are skipped while the polyline continues across
                // them.
                if( aChartPoint!=null &&
                    (
                        !(!aChartPoint.IsXValueError && 
                        !aChartPoint.YValueIsErrorNA) || 
                        aChartPoint.Interpolated)
                    )
                {
                    continue;
                }

                // At a gap the collected points are drawn as a polyline and the list restarts.
                // firstChartPoint may become null here, which disables the format comparison below
                // until the next valid point.
                if(aChartPoint==null ||
                    pp==null)
                {
                    first = pp;
            
                    if(pointsDraws.Count > 1)
                    {
                        PointF[] points = ArrayListToPointArray(pointsDraws);
                        DrawsLines(
                            g,
                            points,
                            firstChartPoint, rect);
                    }
                    pointsDraws.Clear();
                    firstChartPoint = aChartPoint;

                }
                else
                {
                    // On a format change the finished polyline is drawn and the new one starts
                    // from its last point, so the two meet.
                    if(firstChartPoint!=null &&
                        !firstChartPoint.BorderInternal.IsEquals(aChartPoint.BorderInternal)
                    && 
                        pointsDraws.Count>1)
                    {
                        //connect line
                        GraphicsPath drawPath=new GraphicsPath();
                        drawPath.Dispose();
                        PointF[] points =ArrayListToPointArray(pointsDraws);
                        DrawsLines(
                            g,
                            points,
                            firstChartPoint, rect);
                        firstChartPoint = aChartPoint;

                        PointF lastPoint = (PointF)pointsDraws[pointsDraws.Count-1];						
                        pointsDraws.Clear();
                        if(pp!=null)
                        {
                            pointsDraws.Add(lastPoint);
                            pointsDraws.Add(pp);
                            continue;
                        }
                    }

                    if(pp!=null)
                        pointsDraws.Add(pp);

                    firstChartPoint = aChartPoint;
                }
            }

            // Draws the final polyline if it has at least one segment.
            if(pointsDraws.Count > 1)
            {
                GraphicsPath path=new GraphicsPath();
                path.Dispose();
                PointF[] points =ArrayListToPointArray(pointsDraws);
                DrawsLines(
                    g,
                    points,
                    firstChartPoint,
                    rect);
            }
        }
    }

    // Undoes the clip and smoothing changes made after g.Save.
    g.Restore(s);
}

static double CalculateAngleOfTwoLine(PointF p1, PointF p2,PointF p3)
{
	// Uses the law of cosines on the triangle p1-p2-p3 to return the angle at p2, in radians. For
	// example, (0,0),(10,0),(0,1) gives a=10, b≈10.05, c=1, cosC≈0.995, about 5.7°; collinear
	// points going straight on give 180°.
	double a = Math.Sqrt( Math.Pow( p2.Y-p1.Y, 2.0 ) + Math.Pow( p2.X-p1.X, 2.0 ) );
	double b = Math.Sqrt( Math.Pow( p3.Y-p2.Y, 2.0 ) + Math.Pow( p3.X-p2.X, 2.0 ) );
	double c = Math.Sqrt( Math.Pow( p3.Y-p1.Y, 2.0 ) + Math.Pow( p3.X-p1.X, 2.0 ) );

	double cosC = (Math.Pow(a, 2.0) + Math.Pow(b, 2.0) - Math.Pow(c, 2.0)) / (2.0 * a * b);
	return Math.Acos(cosC);
}

static private void DrawsLines(AbstractGraphics g, PointF[] points, 
    ChartPointRender2007 chartPoint, System.Drawing.Rectangle visibleClipBounds)
{
	// Callers always pass at least two points. With exactly two, the segment is clipped to
	// visibleClipBounds and painted only if part of it remains visible.
	if (points.Length < 3)
	{
        PointF[] arr = FormatPointForGraphicsBound(
            visibleClipBounds,
			points[0],
			points[1]);
        if (arr != null)
        {
            chartPoint.BorderInternal.Paint(arr[0], arr[1]);
        }
		return;
	}

	// Drops points within one unit of the last kept point before the angle tests, always keeping
	// at least two.
	points = RemoveNotNeedPoint(points);

	// lines is the polyline being built, and point1 and point2 are its last two points.
	ArrayList lines = new ArrayList();
	PointF point1 = points[0];
	PointF point2 = points[1];

	lines.Add(point1);
	lines.Add(point2);

	for (int i = 2; i < points.Length; i++)
	{
		PointF point3 = points[i];
		// Converts the angle at point2 between the incoming and outgoing segments to degrees; 180
		// means the line goes straight on.
		double angle = CalculateAngleOfTwoLine(point1, point2, point3);
		angle = angle * 180.0 / Math.PI;

        //it cannot calculate the correct angle for these points, and then the line chart draw many pieces of line which
        //can be seen in the Excel manually.
        if (chartPoint.Border.Formatting == FormattingTypeChart.Solid && chartPoint.Border.Color.A != 255)
        {
            // For a solid, partly transparent border every point joins a single path, so the run
            // is never painted as separate overlapping pieces.
            lines.Add(point3);

            point1 = point2;
            point2 = point3;
        }
        else
        {
            // Turns sharper than 30°, such as the 5.7° example above, paint the current polyline
            // and then the sharp segment alone. A new polyline then starts from that segment, so
            // the sharp corner is never a join inside one path.
            if (angle < 30.0)
            {
                DrawLines(g, lines, chartPoint);

                chartPoint.BorderInternal.Paint(point2, point3);

                point1 = point2;
                point2 = point3;
                lines.Clear();

                lines.Add(point1);
                lines.Add(point2);
            }
            else
            {
                lines.Add(point3);

                point1 = point2;
                point2 = point3;
            }
        }
		
	}

	// Paints the remaining polyline.
	if (lines.Count >1)
	{
		DrawLines(g, lines, chartPoint);
	}		
}

static private void DrawLines(AbstractGraphics g, ArrayList points, ChartPointRender2007 chartPoint)
{
    // Two points are painted as a single segment. Longer lists become one GraphicsPath painted by
    // the border, with GetPen given its own copy of the path. The pen and both paths are disposed
    // here.
    if (points.Count == 2)
    {
        chartPoint.BorderInternal.Paint((PointF)points[0], (PointF)points[1]);
    }
    else
    {
        GraphicsPath path = new GraphicsPath();
        PointF[] pps = ArrayListToPointArray(points);
        path.AddLines(pps);

        GraphicsPath path1 = new GraphicsPath();
        path1.AddLines(pps);

        Internal.Rendering.GarmenixPen pen = chartPoint.BorderInternal.GetPen(path1);

        //it cannot calculate the correct angle for these points, and then the line chart draw many pieces of line which
        //can be seen in the Excel manually.
        if (chartPoint.Border.Formatting == FormattingTypeChart.Solid && chartPoint.Border.Color.A != 255)
        {
            RectangleF rectF = PalDrawingUtil.GetGraphicsPathBounds(path);
            rectF.Inflate(pen.Width / 2, pen.Width / 2);
        }

        chartPoint.BorderInternal.Paint(path);
        

        pen.Dispose();

        path1.Dispose();
        path.Dispose();
    }
}

static private RectangleF GetLimitRect(RectangleF newRect, RectangleF limitRect)
{
    // Clamps each edge of newRect into limitRect: left and top are raised and right and bottom are
    // lowered. For example, (-5,10,20,20) within (0,0,100,100) gives (0,10,15,20).
    float left = newRect.Left;
    float top = newRect.Top;
    float right = newRect.Right;
    float bottom = newRect.Bottom;

    if (left < limitRect.X) left = limitRect.X;
    if (top < limitRect.Y) top = limitRect.Y;
    if (right > limitRect.Right) right = limitRect.Right;
    if (bottom > limitRect.Bottom) bottom = limitRect.Bottom;

    return new RectangleF(left, top, right - left, bottom - top);
}

static private PointF[] FormatPointForGraphicsBound(
	System.Drawing.Rectangle visibleClipBounds, 
	PointF p1, 
	PointF p2)
{
	// Clips segment p1–p2 to visibleClipBounds and returns the two remaining endpoints, or null
	// when nothing is visible. A vertical segment within the horizontal range has its Y values
	// clamped. If both clamp to the same value, e.g. Y -20 and -5 with bounds 0..100 both become
	// 0, the result is null.
	bool isValid=true;

	if (p1.X == p2.X)
	{
		if (visibleClipBounds.X <= p1.X && 
			p1.X <= visibleClipBounds.Right)
		{
			p1.Y = GetBoundaryValue(p1.Y, visibleClipBounds.Y, visibleClipBounds.Bottom);
			p2.Y = GetBoundaryValue(p2.Y, visibleClipBounds.Y, visibleClipBounds.Bottom);
			if (p1.Y == p2.Y)
			{
				isValid=false;
			}
		}
		else
		{
			isValid=false;
		}
	}
	else if (p1.Y == p2.Y)
	{
		// A horizontal segment is handled the same way with X and Y swapped.
		if (visibleClipBounds.Y <= p1.Y && 
			p1.Y <= visibleClipBounds.Bottom)
		{
			p1.X = GetBoundaryValue(p1.X, visibleClipBounds.X, visibleClipBounds.Right);
			p2.X = GetBoundaryValue(p2.X, visibleClipBounds.X, visibleClipBounds.Right);
			if (p1.X == p2.X)
			{
				isValid=false;
			}
		}
		else
		{
			isValid=false;
		}
	}
	else
	{
		//两个点都在可视区中
		bool isPoint1Visible=false;
		// A sloped segment is sorted by which endpoints are visible, edges inclusive. If one
		// endpoint is visible it goes to GetDesPoints first; if neither is, GetDesPoints is given
		// p2 first; if both are, the segment is kept unchanged.
		if(
				visibleClipBounds.X <= p1.X && 
				p1.X <= visibleClipBounds.Right
			&& 
				visibleClipBounds.Y <= p1.Y && 
				p1.Y <= visibleClipBounds.Bottom)
		{
			isPoint1Visible=true;
		}

		bool isPoint2Visible=false;
		if(
			visibleClipBounds.X <= p2.X && 
			p2.X <= visibleClipBounds.Right
			&& 
			visibleClipBounds.Y <= p2.Y && 
			p2.Y <= visibleClipBounds.Bottom)
		{
			isPoint2Visible=true;
		}

		PointF[] desPoints=null;
		if(isPoint1Visible && isPoint2Visible==false)
		{
			desPoints = GetDesPoints(visibleClipBounds, p1, p2,false);			
		}
		else if(isPoint1Visible==false && isPoint2Visible)
		{
			desPoints = GetDesPoints(visibleClipBounds, p2, p1,false);
		}
		else if(isPoint1Visible==false && isPoint2Visible==false)
		{
			//两个点都不在可视区中
			desPoints = GetDesPoints(visibleClipBounds, p2, p1,true);
		}

		if(isPoint1Visible && isPoint2Visible)
		{
		}
		else if(desPoints!=null)
		{
			p1 = desPoints[0];
			p2 = desPoints[1];
		}
		else
		{
			isValid=false;
		}
	}

	if(isValid)
	{
		PointF[] newPoints = new PointF[2];
		newPoints[0] = p1;
		newPoints[1] = p2;
		return newPoints;
	}
	else
	{
		return null;
	}
}

static private PointF[] GetDesPoints(
	System.Drawing.Rectangle visibleClipBounds, PointF p1,PointF p2,bool isTwoPointsInClip)
{
    // Writes the line through p1 and p2 as y = c*x + b, with b the intercept and c the slope. For
    // example, p1=(20,30) and p2=(60,110) give b=(1800-2200)/40=-10 and c=(30+10)/20=2. Callers
    // reach this only with sloped segments, so p2.X differs from p1.X and c is not zero.
    float b = (p1.Y * p2.X - p1.X * p2.Y) / (p2.X - p1.X);
    float c = (p1.Y - b) / p1.X;

    // Despite their names, topY and bottomY are the X values where the line crosses the top and
    // bottom edges. With bounds (0,0,100,100) and y=2x-10 they are 5 and 55.
    float topY = (visibleClipBounds.Y - b) / c;
    float bottomY = (visibleClipBounds.Bottom - b) / c;

    // leftX and rightX are the segment's horizontal extent, whatever order the points come in.
    float leftX = p1.X;
    float rightX = p2.X;

    if (p1.X > p2.X)
    {
        leftX = p2.X;
        rightX = p1.X;
    }

    PointF[] result = new PointF[2];
    for (int i = 0; i < result.Length;i++ )
    {
        result[i] = PointF.Empty;
    }
    bool isValid = true;
    float needGetPointX = 0;

    // Each branch checks which edge crossings fall inside the segment's X extent and then inside
    // the clip's X range. result[0] becomes p1 or a crossing, and result[1] is set directly or
    // later from needGetPointX. In the example, only bottomY=55 lies in [20,60], so the result is
    // (20,30) to (55,100).
    if (leftX <= topY && topY <= rightX
        && leftX <= bottomY && bottomY <= rightX)
    {
        if (visibleClipBounds.X <= topY && topY <= visibleClipBounds.Right &&
            visibleClipBounds.X <= bottomY && bottomY <= visibleClipBounds.Right
            )
        {
            result[0].X = topY;
            result[0].Y = visibleClipBounds.Y;
            result[1].X = bottomY;
            result[1].Y = visibleClipBounds.Bottom;
        }
        else if (visibleClipBounds.X <= topY && topY <= visibleClipBounds.Right)
        {
            result[0].X = topY;
            result[0].Y = visibleClipBounds.Y;

            needGetPointX = bottomY;
        }
        else if(visibleClipBounds.X <= bottomY && bottomY <= visibleClipBounds.Right)
        {
            result[0].X = bottomY;
            result[0].Y = visibleClipBounds.Bottom;

            needGetPointX = topY;
        }
        else
        {
            isValid = false;
        }
    }
    else if (leftX <= topY && topY <= rightX)
    {
        result[0] = p1;
        if (visibleClipBounds.X <= topY && topY <= visibleClipBounds.Right)
        {
            result[1].X = topY;
            result[1].Y = visibleClipBounds.Y;
        }
        else
        {
            needGetPointX = topY;
        }
    }
    else if (bottomY <= rightX)
    {
        if (leftX <= bottomY)
        {
            result[0] = p1;
            if (visibleClipBounds.X <= bottomY && bottomY <= visibleClipBounds.Right)
            {
                result[1].X = bottomY;
                result[1].Y = visibleClipBounds.Bottom;
            }
            else
            {
                needGetPointX = bottomY;
            }
        }
        else
        {
            result[0] = p1;
            if (visibleClipBounds.X <= (bottomY-0.1) && bottomY <= visibleClipBounds.Right)
            {
                result[1].X = bottomY;
                result[1].Y = visibleClipBounds.Bottom;
            }
            else
            {
                if (rightX <= visibleClipBounds.Right)
                {
                    needGetPointX = bottomY;
                }
                else
                {
                    needGetPointX = visibleClipBounds.Right;
                }
            }
        }
    }
    else if (leftX <= bottomY)
    {
        if (bottomY <= rightX)
        {
            isValid = false;
        }
        else
        {
            result[0] = p1;
            if (visibleClipBounds.X <= bottomY && ((int)bottomY <= visibleClipBounds.Right))
            {
                needGetPointX = visibleClipBounds.X;

            }
            else
            {
                if (rightX <= visibleClipBounds.Right)
                {
                    isValid = false;
                }
                else
                {
                    needGetPointX = visibleClipBounds.Right;
                }
            }
        }
    }
    else
    {
        isValid = false;
    }

    // A nonzero needGetPointX places result[1] on the line at that X, clamped to the clip's
    // horizontal range, with Y taken from y = c*x + b.
    if (needGetPointX != 0)
    {
        result[1].X = GetBoundaryValue(needGetPointX, visibleClipBounds.X, visibleClipBounds.Right);
        result[1].Y = c * result[1].X + b;
    }
    if (isValid)
    {
        return result;
    }
    else
    {
        return null;
    }
}

static private float GetBoundaryValue(float m, float min, float max)
{
	// Clamps m into [min, max], e.g. 120 in [0,100] gives 100. The lower bound is tested first.
	if (m < min)
	{
		m = min;
	}
	else if (m > max)
	{
		m = max;
	}
	return m;
}

static void RemoveNotNeedPoint(ArrayList list)
{
    // Removes in place each point within one unit on both axes of the last kept point, stopping
    // once two points remain. Because the test is against the last kept point, a drift of 0.4 per
    // step keeps only every third point, e.g. (0,0),(0.4,0),(0.8,0),(1.2,0) becomes (0,0),(1.2,0).
    PointF prePoint = PointF.Empty;
    if(list.Count>0)
        prePoint=(PointF)list[0];
	for (int i = 1; i < list.Count; i++)
	{
		PointF point = (PointF)list[i];
        if (list.Count <= 2)
        {
            return;
        }
		if(Math.Abs(prePoint.X - point.X) < 1 &&
			Math.Abs(prePoint.Y - point.Y) < 1)
		{
			list.RemoveAt(i);
			i--;
		}
		else
		{
			prePoint = (PointF)list[i];
		}
		
	}
}
static PointF[] RemoveNotNeedPoint(PointF[] list)
{
    // Applies the same one-unit rule to an array. Dropped slots are set to PointF.Empty in the
    // caller's array and counted, then the kept points are compacted into a new array; if none are
    // dropped, the input array is returned itself.
    PointF prePoint = PointF.Empty;
    if(list.Length>0)
        prePoint=list[0];

    int notNeedCount=0;
    for(int i=1;i<list.Length;i++)
    {
        PointF point = list[i];
        // Stops marking once only two points would be left.
        if (list.Length - notNeedCount <= 2)
        {
            break;
        }
        if(Math.Abs(prePoint.X - point.X) < 1 &&
            Math.Abs(prePoint.Y - point.Y) < 1)
        {
            list[i]=PointF.Empty;
            notNeedCount++;
        }
        else
        {
            prePoint = list[i];
        }
    }
    
    if(notNeedCount>0)
    {
        PointF[] newList = new PointF[list.Length-notNeedCount];
        int newIndex=0;
        for(int i=0;i<list.Length;i++)
        {
            if(!list[i].IsEmpty)
            {
                newList[newIndex]=list[i];
                newIndex++;
            }
        }
        return newList;
    }
    else
        return list;
}

internal static PointF[] ArrayListToPointArray(System.Collections.IList list)
{
    // Unboxes each entry as a PointF, so every entry must be a non-null PointF.
    PointF[] pps =new PointF[list.Count];
    UtilDrawing.InitPointFArray(pps);
    for(int i=0;i<list.Count;i++)
    {
        pps[i]=(PointF)list[i];
    }
    return pps;
}

private static void DrawCurveByGroup(
    AbstractGraphics g,
    ChartPointRender2007 chartPoint,
    System.Collections.ArrayList listDraw,
    System.Collections.ArrayList listCurveAll,
    System.Drawing.Rectangle rect
)
{
    // listDraw is always a suffix of listCurveAll, so calculatedOffset is the index in pointsAll
    // of the group's first point and calculatedNumberOfSegments is its segment count. For example,
    // 7 points in the run and 4 in the group give offset 3 and 3 segments.
    Internal.Rendering.GarmenixPen pen = null;
    GraphicsPath newPath = new GraphicsPath();
    PointF[] pointsAll = ArrayListToPointArray(listCurveAll);
    // The pen is built from a path holding the curve through the whole run. A run with fewer than
    // two points draws nothing and only disposes the path.
    if (pointsAll.Length > 1)
    {
        newPath.AddCurve(pointsAll);
        pen = chartPoint.BorderInternal.GetPen(newPath);
    }
    else
    {
        newPath.Dispose();
        return;
    }



    // Tension 0.3 is used for curve pieces split off at rectangle crossings, and 0.5 for short
    // groups and ordinary stretches. Groups with fewer than three points take the short branch.
    float tensionCurve = 0.3f;
    float tensionShortLine = 0.5f;

    int offset = 3;

    int calculatedOffset = listCurveAll.Count - listDraw.Count;
    int calculatedNumberOfSegments = listDraw.Count - 1;

    // A two-point group is drawn as its single segment within the curve through the whole run,
    // e.g. offset 3 and one segment for a run of 5 points. Only a run of two points becomes a
    // straight line.
    if (listDraw.Count < offset)
    {
        if (pointsAll.Length <= 2)
        {
            g.DrawLines(pen, pointsAll);
        }
        else
        {
            g.DrawCurve(pen, pointsAll,
                calculatedOffset,
                calculatedNumberOfSegments,
                tensionShortLine);
        }

    }
    else
    {

        // Longer groups are split into pieces collected in drawListTemp. Points within half a unit
        // of the previous listDraw point are skipped. isCurrentPointInRect and hasInVisblePoints
        // become true for points outside rect, because they hold IsNotInRectangle results;
        // hasDrawCurve marks a point inside rect.
        ArrayList drawListTemp = new ArrayList();
        bool hasInVisblePoints = false;
        bool hasDrawCurve = false;
        bool isPointInRect = false;

        for (int i = 0; i < listDraw.Count; i++)
        {
            PointF point0 = (PointF)listDraw[i];
            if (i > 0 &&
                        Math.Abs(point0.X - ((PointF)listDraw[i - 1]).X) < 0.5f &&
                        Math.Abs(point0.Y - ((PointF)listDraw[i - 1]).Y) < 0.5f)
            {
                continue;
            }

            drawListTemp.Add(point0);

            if (drawListTemp.Count >= 3)
            {
                PointF pointLeft = (PointF)drawListTemp[drawListTemp.Count - 3];
                PointF pointTop = (PointF)drawListTemp[drawListTemp.Count - 2];

                // leftToTop and topToRight are the slopes of the last two segments, and h1 and h2
                // are their vertical rises.
                float leftToTop = (pointTop.Y - pointLeft.Y) / (pointTop.X - pointLeft.X);
                float topToRight = (point0.Y - pointTop.Y) / (point0.X - pointTop.X);

                float h1 = pointTop.Y - pointLeft.Y;
                float h2 = point0.Y - pointTop.Y;

                // A newest segment steeper than slope 10 counts as a near-vertical jump. With six
                // or more pending points, all but the last two segments are drawn at 0.5. The last
                // three points are drawn with tension 2/|slope|, e.g. slope 40 gives 0.05, almost
                // straight. The offset then advances past the drawn segments and the pieces
                // restart at point0.
                if (Math.Abs(topToRight) > 10)
                {
                    if (drawListTemp.Count >= 6)
                    {
                        PointF[] points1 = ArrayListToPointArray(
                            drawListTemp, 0, drawListTemp.Count - 3);
                        DrawCurve(g, pen, points1, tensionShortLine);

                        float localTension = 2 / (float)Math.Abs(topToRight);
                        PointF[] points2 = ArrayListToPointArray(
                            drawListTemp, drawListTemp.Count - 3, drawListTemp.Count - 1);
                        //curve
                        DrawCurve(g, pen, points2, localTension);
                    }
                    else
                    {
                        float localTension = 2 / (float)Math.Abs(topToRight);

                        DrawCurve(g, pen,
                            ArrayListToPointArray(drawListTemp), localTension);
                    }

                    calculatedOffset += drawListTemp.Count - 1;
                    calculatedNumberOfSegments -= drawListTemp.Count - 1;

                    drawListTemp.Clear();
                    drawListTemp.Add(point0);
                    hasInVisblePoints = false;
                    hasDrawCurve = false;
                    if (IsNotInRectangle(point0, rect))
                    {
                        hasInVisblePoints = true;
                        isPointInRect = true;
                    }
                }
                //don't draw curve
                if (Math.Abs(topToRight) < 2 || (h2 / h1) < 8)
                {
                    // If the newest slope is under 2 in magnitude, or the rise ratio h2/h1 is
                    // under 8 (rises of 5 then 30 give 6), the point stays pending and the
                    // rectangle checks below are skipped for it.
                    continue;
                }
            }


            // Only points in a piece shorter than three, or at the end of a steep,
            // disproportionate rise, reach the rectangle checks.
            bool isCurrentPointInRect = IsNotInRectangle(point0, rect);
            if (isCurrentPointInRect)
            {
                if (hasDrawCurve)
                {
                    // This is a point outside rect after a point inside it. The following listDraw
                    // points are pulled in while they stay outside, and i is stepped back once so
                    // the loop's increment lands on the first point back inside. endIndex marks
                    // the last point before point0.
                    int endIndex = drawListTemp.Count - 2;
                    i++;
                    for (; i < listDraw.Count; i++)
                    {
                        PointF point1 = (PointF)listDraw[i];
                        bool isInside = IsNotInRectangle(point1, rect);
                        if (isInside)
                        {
                            drawListTemp.Add(point1);
                        }
                        else
                        {
                            break;
                        }
                    }
                    i--;

                    // With only two points or no inside stretch, the piece is drawn as one curve
                    // at 0.3. Otherwise the inside part up to endIndex is drawn at 0.5 and the
                    // outside tail from endIndex at 0.3, sharing the point at endIndex.
                    if (drawListTemp.Count == 2 || endIndex == 0)
                    {
                        calculatedOffset += drawListTemp.Count - 1;
                        calculatedNumberOfSegments -= drawListTemp.Count - 1;
                        DrawCurve(g, pen,
                            ArrayListToPointArray(drawListTemp), tensionCurve);

                        drawListTemp.Clear();
                        drawListTemp.Add(point0);
                        hasInVisblePoints = false;
                        hasDrawCurve = false;
                    }
                    else
                    {
                        if (drawListTemp.Count > 2)
                        {
                            calculatedOffset += drawListTemp.Count - 1;
                            calculatedNumberOfSegments -= drawListTemp.Count - 1;
                            g.DrawCurve(
                                pen,
                                ArrayListToPointArray(drawListTemp, 0, endIndex),
                                tensionShortLine);
                            DrawCurve(
                                g,
                                pen,
                                ArrayListToPointArray(drawListTemp, endIndex, drawListTemp.Count - 1),
                                tensionCurve);

                            drawListTemp.Clear();
                            drawListTemp.Add(point0);
                            hasInVisblePoints = false;
                            hasDrawCurve = false;
                        }
                    }
                }
            }
            else
            {
                // A point inside rect after outside points flushes the pending piece at 0.3 and
                // starts a new one at point0.
                if (hasInVisblePoints)
                {
                    calculatedOffset += drawListTemp.Count - 1;
                    calculatedNumberOfSegments -= drawListTemp.Count - 1;

                    PointF[] arr = ArrayListToPointArray(drawListTemp);
                    DrawCurve(g, pen,
                        arr, tensionCurve);
                    drawListTemp.Clear();
                    drawListTemp.Add(point0);
                    hasInVisblePoints = false;
                    hasDrawCurve = false;
                }
            }
            if (isCurrentPointInRect)
            {
                hasInVisblePoints = true;
            }
            else
            {
                hasDrawCurve = true;
            }
        }
        // The leftover piece is drawn at 0.3 if the last steep break ended outside rect. If the
        // last point checked was outside, the remaining segments of the whole run are drawn.
        // Otherwise the code below chooses between drawing the piece alone and drawing the tail of
        // the run.
        if (drawListTemp.Count > 1)
        {
            PointF[] pp9 = ArrayListToPointArray(drawListTemp);
            if (isPointInRect)
            {
                //all curve in the region, can't leave out any points.
                DrawCurve(g, pen, pp9, tensionCurve);
            }
            else if (hasInVisblePoints)
            {
                //is there has any inivisible points in curve
                DrawCurve(g, pen,
                    pointsAll,
                    calculatedOffset,
                    calculatedNumberOfSegments,
                    tensionCurve);
            }
            else
            {
                // If nothing was split off yet, or the segment count equals the piece's length,
                // the whole run is drawn instead. Otherwise a piece of more than ten points resets
                // the offset so the piece is drawn on its own.
                if (
                    calculatedOffset == 0
                    || calculatedNumberOfSegments == pp9.Length
                    )
                {
                    pp9 = pointsAll;
                }
                else
                {
                    //use the points of the current region appropriately increasing points' count to connect the segment
                    if (pp9.Length > 10)
                    {
                        calculatedOffset = 0;
                    }
                }
                // Offset 0 draws pp9 from its first point. Any other offset draws the remaining
                // segments of pointsAll, keeping the tangents continuous with what was already
                // drawn.
                if (calculatedOffset == 0)
                {
                    //all points are in the range
                    if (pp9.Length <= 2)
                    {
                        g.DrawLines(pen, pp9);
                    }
                    else
                    {
                        g.DrawCurve(pen, pp9, 0, calculatedNumberOfSegments, tensionShortLine);
                    }
                }
                else
                {
                    if (pointsAll.Length <= 2)
                    {
                        g.DrawLines(pen, pointsAll);
                    }
                    else
                    {
                        g.DrawCurve(pen, pointsAll,
                            calculatedOffset,
                            calculatedNumberOfSegments,
                            tensionShortLine
                        );
                    }
                }
            }

        }
    }
    // Disposes the pen and the path created at the start, whichever branch drew.
    if (pen != null)
    {
        pen.Dispose();
    }
    newPath.Dispose();

}

static void DrawCurve(AbstractGraphics g, Internal.Rendering.GarmenixPen pen, PointF[] points, float tension)
{
    // Draws the whole array as Length-1 segments from index 0.
    DrawCurve(g, pen, points, 0, points.Length - 1, tension);
}

static void DrawCurve(AbstractGraphics g, Internal.Rendering.GarmenixPen pen, PointF[] points, int offset, int numberOfSegments, float tension)
{
    // Measures the bounding box of all points, not only those in the segment range.
    float xMin = 0;
    float xMax = 0;
    float yMin = 0;
    float yMax = 0;
    for (int i = 0; i < points.Length; i++)
    {
        if (i == 0)
        {
            xMin = points[i].X;
            xMax = xMin;
            yMin = points[i].Y;
            yMax = yMin;
        }
        else
        {
            if (points[i].X < xMin)
            {
                xMin = points[i].X;
            }
            if (points[i].X > xMax)
            {
                xMax = points[i].X;
            }
            if (points[i].Y < yMin)
            {
                yMin = points[i].Y;
            }
            if (points[i].Y > yMax)
            {
                yMax = points[i].Y;
            }
        }
    }
    int xPower = UtilDrawing.GetSciencePower(xMax - xMin);
    int yPower = UtilDrawing.GetSciencePower(yMax - yMin);
    // The larger of the UtilDrawing.GetSciencePower results for the X and Y spans decides. Above
    // 4, tension shrinks tenfold per step, e.g. 6 multiplies it by 0.01.
    int power = xPower > yPower ? xPower : yPower;
    if (power > 4)
    {
        tension *= (float)Math.Pow(10, 4 - power);
    }

    // Two or fewer points are drawn as straight lines, and offset and numberOfSegments are then
    // not used.
    if(points.Length<=2)
    {
        g.DrawLines(pen,points);
        return;
    }
    g.DrawCurve(pen, points, offset, numberOfSegments, tension);
}

static PointF[] ArrayListToPointArray(System.Collections.IList list, int startIndex, int endIndex)
{
    // Both bounds are inclusive, e.g. indices 2 to 4 copy three points.
    PointF[] pps = new PointF[endIndex - startIndex + 1];
    UtilDrawing.InitPointFArray(pps);
    for (int i = startIndex; i <= endIndex; i++)
    {
        pps[i - startIndex] = (PointF)list[i];
    }
    return pps;
}
static bool IsNotInRectangle(PointF point, System.Drawing.Rectangle rect)
{
    // Converts the integer rectangle to floats and uses the same edge test.
    RectangleF rectF = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
    return IsNotInRectangle(point, rectF);
}
static bool IsNotInRectangle(PointF point, RectangleF rect)
{
    // Returns true only for points strictly outside rect. Points on an edge count as inside, e.g.
    // (100,50) in (0,0,100,50) gives false.
    if (
        point.X < rect.X ||
        point.X > rect.Right ||
        point.Y < rect.Y ||
        point.Y > rect.Bottom
        )
        return true;
    else
        return false;
}

//--------------------------------private Functions End----------------
}
}
