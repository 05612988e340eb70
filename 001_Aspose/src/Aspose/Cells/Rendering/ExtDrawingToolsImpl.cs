using Aspose.Cells.Internal.Rendering;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    ///<summary>
    /// A utility class for drawing customized lines on the GraphicsPath.
    ///</summary>
    internal class ExtDrawingToolsImpl : ExtDrawingTools
    {
        public void UselessFunctionOnlyForPortingImport(PointF p)
        {
        }

        #region ExtDrawingTools Members
        /// <summary>
        /// draw arc
        /// </summary>
        /// <param name="g">the specific graphics object</param>
        /// <param name="pen">describe the colors and width of the drawn lines
        /// you can customize the arrow head by the pen's StartCap and EndCap
        /// </param>
        /// <param name="startCustomLineCap">the custom start line cap</param>
        /// <param name="endCustomLineCap">the custom end line cap</param>
        /// <param name="x">the x value of the left-hand upper corner of the bounding rectangle for the arc</param>
        /// <param name="y">the y value of the left-hand upper corner of the bounding rectangle for the arc</param>
        /// <param name="width">the width of the bounding rectangle for the arc</param>
        /// <param name="height">the height of the bounding rectangle for the arc</param>
        /// <param name="startAngle">the angle in degrees between the x-axis and the starting point of the arc</param>
        /// <param name="sweepAngle">the angle in degrees between the starting point and ending point of the arc</param>
        public void DrawArc(AbstractGraphics g, GarmenixPen pen, CustomLineCap startCustomLineCap, CustomLineCap endCustomLineCap, float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            // The fill and stroke paths are built before anything is drawn. A filled
            // AdjustableArrowCap yields only a fill path and an open one only a stroke path. A
            // null cap yields neither.
            GraphicsPath startCapFillPath = GetCustomLineCapFillPath(startCustomLineCap, pen);
            GraphicsPath endCapFillPath = GetCustomLineCapFillPath(endCustomLineCap, pen);
            GraphicsPath startCapStrokePath = GetCustomLineCapStrokePath(startCustomLineCap, pen);
            GraphicsPath endCapStrokePath = GetCustomLineCapStrokePath(endCustomLineCap, pen);

            GarmenixArcSegment seg = new GarmenixArcSegment();
            seg.Point = new PointF(x, y);
            seg.Size = new SizeF(width, height);
            seg.StartAngle = startAngle;
            seg.SweepAngle = sweepAngle;
            PointF startPoint = seg.GetStartPoint();
            // The points one degree from each end give the direction of the arc near its ends, and
            // the caps are oriented by it.
            PointF startLinePoint = seg.GetPointOnArc((float)MathUtil.DegreesToRadians(-startAngle - 1));
            PointF endLinePoint = seg.GetPointOnArc((float)MathUtil.DegreesToRadians(-startAngle - sweepAngle + 1));
            PointF endPoint = seg.GetEndPoint();

            // Each angle runs from the inner point to the end point, so the cap points outward
            // along the arc.
            double startRotateAngleInRadian = Math.Atan2(startPoint.Y - startLinePoint.Y, startPoint.X - startLinePoint.X);
            double endRotateAngleInRadian = Math.Atan2(endPoint.Y - endLinePoint.Y, endPoint.X - endLinePoint.X);

            PointF[] points = new PointF[4];
            points[0] = startPoint;
            points[1] = startLinePoint;
            points[2] = endLinePoint;
            points[3] = endPoint;
            // Type 0 is passed for both ends, so DrawLineCap moves only points[0] and points[3],
            // pulling each end back along its cap direction. points[1] and points[2] keep their
            // values.
            DrawLineCap(g, pen, startCapFillPath, endCapFillPath, startCapStrokePath, endCapStrokePath, startRotateAngleInRadian, endRotateAngleInRadian, startCustomLineCap, endCustomLineCap, 0, 0, points);

            float centerX = seg.Center.X;
            float centerY = seg.Center.Y;
            // Atan2 gives the direction from the shortened end to the center, and adding 180
            // degrees below turns it into the end's angle as seen from the center. Dividing by
            // 0.017453292519943295, which is pi/180, converts it to degrees.
            double subtendedAngleInRadian = Math.Atan2(centerY - points[3].Y, centerX - points[3].X);
            double subtendedAngle = subtendedAngleInRadian / 0.017453292519943295;
            // trueSweepAngle is how far the original end lies past the shortened one. For
            // startAngle 0 and sweepAngle 90 with the shortened end at 85 degrees, it is 5, and
            // the arc is drawn with a sweep of 85 so it stops where the end cap begins.
            double trueSweepAngle = startAngle + sweepAngle - (subtendedAngle + 180);
            sweepAngle -= (float)trueSweepAngle;
            g.DrawArc(pen, x, y, width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// draw a curve
        /// </summary>
        /// <param name="g">the specific graphics object</param>
        /// <param name="pen">describe the colors and width of the drawn lines
        /// not valid if the Pen width is 1
        /// you can customize the arrow head by the pen's StartCap and EndCap
        /// </param>
        /// <param name="startCustomLineCap">the custom start line cap</param>
        /// <param name="endCustomLineCap">the custom end line cap</param>
        /// <param name="points">the points we need to draw lines through</param>
        /// <param name="offset">the index number of the first element of the spline</param>
        /// <param name="numberOfSegments">the index number of the last element of the spline</param>
        /// <param name="tension">value greater 1 or less than zero may produce odd results</param>
        public void DrawCurve(AbstractGraphics g, GarmenixPen pen, CustomLineCap startCustomLineCap, CustomLineCap endCustomLineCap, PointF[] points, int offset, int numberOfSegments, float tension)
        {
            g.DrawCurve(pen, points, offset, numberOfSegments, tension);
        }

        /// <summary>
        /// draw a line
        /// </summary>
        /// <param name="g">the specific graphics object</param>
        /// <param name="pen">describe the colors and width of the drawn lines
        /// you can customize the arrow head by the pen's StartCap and EndCap
        /// </param>
        /// <param name="startCustomLineCap">the custom start line cap</param>
        /// <param name="endCustomLineCap">the custom end line cap</param>
        /// <param name="x1">the x value of the start point</param>
        /// <param name="y1">the y value of the start point</param>
        /// <param name="x2">the x value of the end point</param>
        /// <param name="y2">the y value of the end point</param>
        public void DrawLine(AbstractGraphics g, GarmenixPen pen, CustomLineCap startCustomLineCap, CustomLineCap endCustomLineCap, float x1, float y1, float x2, float y2)
        {
            GraphicsPath startCapFillPath = GetCustomLineCapFillPath(startCustomLineCap, pen);
            GraphicsPath endCapFillPath = GetCustomLineCapFillPath(endCustomLineCap, pen);
            GraphicsPath startCapStrokePath = GetCustomLineCapStrokePath(startCustomLineCap, pen);
            GraphicsPath endCapStrokePath = GetCustomLineCapStrokePath(endCustomLineCap, pen);

            // The start cap points from the end toward the start and the end cap the other way, so
            // each faces out of the line.
            double startRotateAngleInRadian = Math.Atan2(y1 - y2, x1 - x2);
            double endRotateAngleInRadian = Math.Atan2(y2 - y1, x2 - x1);

            PointF[] points = { new PointF(x1, y1), new PointF(x2, y2) };
            // DrawLineCap shortens the entries of points in place. It has to run before DrawLine
            // so the line stops at the cap bases instead of running through them.
            DrawLineCap(g, pen, startCapFillPath, endCapFillPath, startCapStrokePath, endCapStrokePath, startRotateAngleInRadian, endRotateAngleInRadian, startCustomLineCap, endCustomLineCap, 0, 0, points);
            g.DrawLine(pen, points[0], points[1]);
        }

        /// <summary>
        /// draw a path
        /// </summary>
        /// <param name="g">the specific graphics object</param>
        /// <param name="pen">describe the colors and width of the drawn lines
        /// you can customize the arrow head by the pen's StartCap and EndCap
        /// </param>
        /// <param name="startCustomLineCap">the custom start line cap</param>
        /// <param name="endCustomLineCap">the custom end line cap</param>
        /// <param name="path">the path containing the lines we need to draw</param>
        public void DrawPath(AbstractGraphics g, GarmenixPen pen, CustomLineCap startCustomLineCap, CustomLineCap endCustomLineCap, GraphicsPath path)
        {
            // A null or empty path draws nothing.
            if (path == null || path.PointCount == 0) return;
            //find out the line end and start

            PointF[] freePoints = GetFreePoints(path);

            // With fewer than two free points there is no direction for a cap, so the path is
            // drawn as given, without caps.
            if (freePoints == null || freePoints.Length < 2)
            {
                g.DrawPath(pen, path);
            }
            else
            {
                GraphicsPath startCapFillPath = GetCustomLineCapFillPath(startCustomLineCap, pen);
                GraphicsPath endCapFillPath = GetCustomLineCapFillPath(endCustomLineCap, pen);
                GraphicsPath startCapStrokePath = GetCustomLineCapStrokePath(startCustomLineCap, pen);
                GraphicsPath endCapStrokePath = GetCustomLineCapStrokePath(endCustomLineCap, pen);

                int startType = 0;
                int endType = 0;
                double startRotateAngleInRadian = 0;
                double endRotateAngleInRadian = 0;
                // Two free points form one straight segment and are handled the same way as
                // DrawLine.
                if (2 == freePoints.Length)
                {
                    startRotateAngleInRadian = Math.Atan2(freePoints[0].Y - freePoints[1].Y, freePoints[0].X - freePoints[1].X);
                    endRotateAngleInRadian = Math.Atan2(freePoints[1].Y - freePoints[0].Y, freePoints[1].X - freePoints[0].X);
                    DrawLineCap(g, pen, startCapFillPath, endCapFillPath, startCapStrokePath, endCapStrokePath, startRotateAngleInRadian, endRotateAngleInRadian, startCustomLineCap, endCustomLineCap, startType, endType, freePoints);
                }
                else
                {
                    // The helper reads three points at each end. Passing -freePoints.Length makes
                    // it count from the end, so the end cap uses the last, second-last and
                    // third-last points.
                    CalculateRotationAngleAndType(pen, freePoints, 0, startCustomLineCap, ref startRotateAngleInRadian, ref startType);
                    CalculateRotationAngleAndType(pen, freePoints, -freePoints.Length, endCustomLineCap, ref endRotateAngleInRadian, ref endType);
                    DrawLineCap(g, pen, startCapFillPath, endCapFillPath, startCapStrokePath, endCapStrokePath, startRotateAngleInRadian, endRotateAngleInRadian, startCustomLineCap, endCustomLineCap, startType, endType, freePoints);
                }

                // The free points are the tail of the path, so the copy below replaces exactly
                // those entries. Reusing PathTypes keeps the structure of the path the same.
                PointF[] allPoints = path.PathPoints;
                //just replace the points of last segments with the modified points for arrows
                Array.Copy(freePoints, 0, allPoints, allPoints.Length - freePoints.Length, freePoints.Length);
                using (GraphicsPath modifiedPath = new GraphicsPath(allPoints, path.PathTypes))
                {
                    g.DrawPath(pen, modifiedPath);
                }
            }
        }

        /// <summary>
        /// Needs at least three points. A non-negative startIndex reads forward from that index,
        /// and a negative one reads backward from index -startIndex - 1. The type tells DrawArrow
        /// how to move the points: 0 is the general case, 1 and 2 mean the end lies close to its
        /// neighbour on a vertical or horizontal line, and 3 means the end was merged into its
        /// neighbour.
        /// </summary>
        private void CalculateRotationAngleAndType(GarmenixPen pen, PointF[] points, int startIndex, CustomLineCap LineCap, ref double RotationAngleInRadian, ref int type)
        {
            PointF currentPoint;
            PointF point2;
            PointF point3;
            if (startIndex < 0)
            {
                currentPoint = points[-startIndex - 1];
                point2 = points[-startIndex - 2];
                point3 = points[-startIndex - 3];
            }
            else
            {
                currentPoint = points[startIndex];
                point2 = points[startIndex + 1];
                point3 = points[startIndex + 2];
            }
            double deltaX = currentPoint.X - point2.X;
            double deltaY = currentPoint.Y - point2.Y;
            // An end within 1 unit of its neighbour on both axes is moved onto the neighbour, and
            // the direction then comes from the next pair of points.
            if (Math.Abs(deltaX) < 1 && Math.Abs(deltaY) < 1)
            {
                //move the same ponit;
                points[startIndex < 0 ? -startIndex - 1 : startIndex] = point2;
                deltaX = 0;
                deltaY = 0;
            }
            float distanceFromLinePointToEndPoint = 0;
            // The distance is the pen width plus twice the cap height for an AdjustableArrowCap.
            // For an GarmenixCustomLineCap it is the absolute Y of the first stroke point, but at least
            // the pen width. Any other cap leaves it 0, which rules out types 1 and 2.
            if (LineCap is AdjustableArrowCap)
            {
                //the fill path is not null if the LineCap is AdjustableArrowCap
                distanceFromLinePointToEndPoint = ((AdjustableArrowCap)LineCap).Height;
                distanceFromLinePointToEndPoint = pen.Width + distanceFromLinePointToEndPoint * 2;
            }
            else if (LineCap is GarmenixCustomLineCap)
            {
                //if the arrow is line style preset, the filepath will be null
                GarmenixCustomLineCap garmenixLineCap = (GarmenixCustomLineCap)LineCap;
                if (garmenixLineCap.StrokePath != null && garmenixLineCap.StrokePath.PathPoints.Length > 0)
                {
                    distanceFromLinePointToEndPoint = Math.Abs(((GarmenixCustomLineCap)LineCap).StrokePath.PathPoints[0].Y);
                    if (distanceFromLinePointToEndPoint < pen.Width) distanceFromLinePointToEndPoint = pen.Width;
                }
                else
                {
                    distanceFromLinePointToEndPoint = pen.Width;
                }
            }

            if (0 == deltaX && 0 == deltaY)
            {
                // Only axis-aligned neighbours set an angle here; otherwise the value the caller
                // passed in is kept.
                if (point2.X == point3.X && point2.Y < point3.Y)
                {
                    RotationAngleInRadian = -Math.PI / 2;
                }
                else if (point2.X == point3.X && point2.Y > point3.Y)
                {
                    RotationAngleInRadian = Math.PI / 2;
                }
                else if (point2.Y == point3.Y && point2.X < point3.X)
                {
                    RotationAngleInRadian = Math.PI; //align the PointB and PointC, exactly the same point						
                }
                else if (point2.Y == point3.Y && point2.X > point3.X)
                {
                    RotationAngleInRadian = 0;
                }
                type = 3;
            }
            else if (0 == deltaX && 0 != deltaY && Math.Abs(deltaY) < distanceFromLinePointToEndPoint)
            {
                // The end lies straight above or below its neighbour, closer than the cap
                // distance, so the angle is chosen so that distance times its sine equals the
                // offset. deltaY 3 with distance 6 gives asin(0.5), 30 degrees.
                RotationAngleInRadian = Math.Asin(deltaY / distanceFromLinePointToEndPoint);
                type = 1;
            }
            else if (0 == deltaY && Math.Abs(deltaX) < distanceFromLinePointToEndPoint)
            {
                // This is the horizontal counterpart: deltaX 3 with distance 6 gives acos(0.5), 60
                // degrees.
                RotationAngleInRadian = Math.Acos(deltaX / distanceFromLinePointToEndPoint);
                type = 2;
            }
            else
            {
                // In the general case the cap points from the neighbour toward the end.
                RotationAngleInRadian = Math.Atan2(deltaY, deltaX);
            }
        }
        /// <summary>
        /// The start cap uses points[0] and points[1], the end cap the last two points, and the
        /// moved points are written back. The end pass runs second, so with only two points it
        /// works on the values the start pass left.
        /// </summary>
        private void DrawLineCap(AbstractGraphics g, GarmenixPen pen, GraphicsPath startCapFillPath, GraphicsPath endCapFillPath, GraphicsPath startCapStrokePath, GraphicsPath endCapStrokePath, double startRotateAngleInRadian, double endRotateAngleInRadian, CustomLineCap startCustomLineCap, CustomLineCap endCustomLineCap, int startType, int endType, PointF[] points)
        {
            PointF point1;
            PointF point2;

            point1 = points[0];
            point2 = points[1];
            DrawArrow(g, pen, startCapFillPath, startCapStrokePath, startRotateAngleInRadian, startCustomLineCap, startType, ref point1, ref point2);
            points[0] = point1;
            points[1] = point2;

            point1 = points[points.Length - 1];
            point2 = points[points.Length - 2];
            DrawArrow(g, pen, endCapFillPath, endCapStrokePath, endRotateAngleInRadian, endCustomLineCap, endType, ref point1, ref point2);
            points[points.Length - 1] = point1;
            points[points.Length - 2] = point2;
        }

        /// <summary>
        /// Draws the cap at point1, rotated to RotateAngleInRadian, then moves point1 and/or point2
        /// back so the line meets the cap instead of its tip.
        /// </summary>
        private void DrawArrow(AbstractGraphics g, GarmenixPen pen, GraphicsPath CapFillPath, GraphicsPath CapStrokePath, double RotateAngleInRadian, CustomLineCap CustomLineCap, int type, ref PointF point1, ref PointF point2)
        {
            PointF elbowPoint = point1;
            // Converts radians to degrees, since 0.017453292519943295 is pi/180.
            double rotateAngle = RotateAngleInRadian / 0.017453292519943295;
            float distanceFromLinePointToEndPoint = 0;
            // The shortening distance is the pen width plus the cap height for an
            // AdjustableArrowCap, just the pen width for an GarmenixCustomLineCap, and 0 when there is
            // no cap.
            if (CustomLineCap is AdjustableArrowCap)
            {
                //the fill path is not null if the LineCap is AdjustableArrowCap
                distanceFromLinePointToEndPoint = ((AdjustableArrowCap)CustomLineCap).Height;
                distanceFromLinePointToEndPoint = pen.Width + distanceFromLinePointToEndPoint;
            }
            else if (CustomLineCap is GarmenixCustomLineCap)
            {
                //if the arrow is line style preset, the filepath will be null
                distanceFromLinePointToEndPoint = pen.Width;
            }

            ///////////draw the two part of cap,one is FillPath,the other is StrokePath.
            float penWidth = pen.Width;
            // Pens at or below width 1 scale the cap as if they were width 1.
            if (pen.Width <= 1.0f)
            {
                penWidth = 1.0f;
            }
            if (CapFillPath != null)
            {
                // The path is scaled up by 1000 and the graphics down by the same factor, so the
                // drawn size is unchanged. The translation is multiplied by 1000 because it
                // applies in the scaled-down space.
                float drawingHelpScale = 1000f;
                Matrix matrixFill = new Matrix();
                matrixFill.Scale(penWidth * drawingHelpScale, penWidth * drawingHelpScale);
                // Cap paths have the tip at the origin and the base at negative y, so they point
                // along +y. Rotating by -90 degrees turns that to +x, and rotateAngle then turns
                // it onto the line direction.
                matrixFill.Rotate((float)(-90f + rotateAngle));
                CapFillPath.Transform(matrixFill);
                g.ScaleTransform(1 / drawingHelpScale, 1 / drawingHelpScale);

                g.TranslateTransform(elbowPoint.X * drawingHelpScale, elbowPoint.Y * drawingHelpScale);

                float tempPenWidth = pen.Width;
                // The cap shape is already scaled by the pen width, so it is outlined at width 1,
                // and the caller's width is restored right after.
                pen.Width = 1.0f;
                if (rotateAngle == 0)
                {
                    g.DrawPath(pen, CapFillPath);
                }
                using (SolidBrush capBrush = new SolidBrush(pen.Color))
                {
                    g.FillPath(capBrush, CapFillPath);
                }
                pen.Width = tempPenWidth;

                // The transforms are undone in reverse order so the graphics returns to its
                // previous state.
                g.TranslateTransform(-elbowPoint.X * drawingHelpScale, -elbowPoint.Y * drawingHelpScale);
                g.ScaleTransform(drawingHelpScale, drawingHelpScale);
            }

            if (CapStrokePath != null)
            {
                Matrix matrixStroke = new Matrix();
                matrixStroke.Scale(penWidth, penWidth);
                matrixStroke.Rotate((float)(-90 + rotateAngle));
                CapStrokePath.Transform(matrixStroke);

                g.TranslateTransform(elbowPoint.X, elbowPoint.Y);

                LineCap LineStartCapOld = pen.StartCap;
                LineCap LineEndCapOld = pen.EndCap;
                LineJoin penJoin = pen.LineJoin;
                // The cap's own stroke caps and join apply while its stroke path is drawn, and the
                // pen's settings are put back afterwards.
                if (CustomLineCap != null)
                {
                    LineCap customStartLineCap;
                    LineCap customEndLineCap;
                    CustomLineCap.GetStrokeCaps(out customStartLineCap, out customEndLineCap);
                    pen.StartCap = customStartLineCap;
                    pen.EndCap = customEndLineCap;
                    pen.LineJoin = CustomLineCap.StrokeJoin;
                }
                g.DrawPath(pen, CapStrokePath);
                pen.StartCap = LineStartCapOld;
                pen.EndCap = LineEndCapOld;
                pen.LineJoin = penJoin;
                g.TranslateTransform(-elbowPoint.X, -elbowPoint.Y);
            }

            // For type 0, angle 0 and distance 5 move point1 from (100, 50) to (95, 50). Types 1,
            // 2 and 3 also leave both points at the same position, which collapses the first
            // segment.
            switch (type)
            {
                case 0:
                case 3:
                    point1.X = (float)(point1.X - distanceFromLinePointToEndPoint * Math.Cos(RotateAngleInRadian));
                    point1.Y = (float)(point1.Y - distanceFromLinePointToEndPoint * Math.Sin(RotateAngleInRadian));
                    if (type == 3) point2 = point1;
                    break;
                case 1:
                    point2.X = (float)(point2.X - distanceFromLinePointToEndPoint * Math.Cos(RotateAngleInRadian));
                    point1 = point2;
                    break;
                case 2:
                    point2.Y = (float)(point2.Y - distanceFromLinePointToEndPoint * Math.Sin(RotateAngleInRadian));
                    point1 = point2;
                    break;
            }
        }

        /// <summary>
        /// Returns null when there is no cap, and for an unfilled AdjustableArrowCap, whose shape
        /// comes from the stroke path instead. Any CustomLineCap that is neither AdjustableArrowCap
        /// nor GarmenixCustomLineCap throws.
        /// </summary>
        private GraphicsPath GetCustomLineCapFillPath(CustomLineCap lineCap, GarmenixPen pen)
        {
            if (lineCap == null) return null;
            else if (lineCap is AdjustableArrowCap)
            {
                AdjustableArrowCap arrowCap = (AdjustableArrowCap)lineCap;
                if (arrowCap.Filled)
                {
                    GraphicsPath graphicsPath = new GraphicsPath();
                    // Without a middle inset the cap is a plain triangle.
                    if (arrowCap.MiddleInset == 0)
                    {
                        PointF[] points = new PointF[3];
                        //here we set the LeftEnd as (-halfWidth, -height), RightEnd as (halfWidth, -height), and the other one as (0, 0)
                        points[0] = new PointF(-arrowCap.Width / 2, -arrowCap.Height);
                        points[1] = new PointF(arrowCap.Width / 2, -arrowCap.Height);
                        points[2] = new PointF(0, 0);
                        graphicsPath.AddPolygon(points);
                    }
                    else
                    {
                        PointF[] points = new PointF[5];
                        //here we set the LeftEnd as (-halfWidth, -height), RightEnd as (halfWidth, -height), and the other one as (0, 0)
                        // after adding line which is related with MiddleInset
                        double degreeX = Math.Atan2(arrowCap.Width / 2, arrowCap.Height);
                        // As an example, Width 4, Height 4 and MiddleInset 2 give tan(degreeX)
                        // 0.5, length 3 and height 1.5, so the notch points sit at (-0.5, -2.5)
                        // and (0.5, -2.5).
                        double length = (arrowCap.Width / 2 - 0.5) / Math.Tan(degreeX);
                        double height = length * arrowCap.MiddleInset / arrowCap.Height;
                        points[0] = new PointF(-arrowCap.Width / 2, -arrowCap.Height);
                        points[1] = new PointF(-0.5f, (float)(-arrowCap.Height + height));
                        points[2] = new PointF(0.5f, (float)(-arrowCap.Height + height));
                        points[3] = new PointF(arrowCap.Width / 2, -arrowCap.Height);
                        points[4] = new PointF(0, 0);
                        graphicsPath.AddPolygon(points);
                    }

                    // Thin pens get the cap doubled in size.
                    if (pen.Width <= 1f)
                    {
                        graphicsPath.Transform(new Matrix(2, 0, 0, 2, 0, 0));
                    }
                    return graphicsPath;
                }
                else return null;
            }
            else if (lineCap is GarmenixCustomLineCap)
            {
                return ((GarmenixCustomLineCap)lineCap).FillPath;
            }
            throw new ArgumentException("You should use GarmenixCustomLineCap instead of CustomLineCap");
        }

        /// <summary>
        /// An unfilled AdjustableArrowCap becomes an open V of two lines meeting at the tip at the
        /// origin, and a filled one has no stroke path.
        /// </summary>
        private GraphicsPath GetCustomLineCapStrokePath(CustomLineCap lineCap, GarmenixPen pen)
        {
            if (lineCap == null) return null;
            else if (lineCap is AdjustableArrowCap)
            {
                AdjustableArrowCap arrowCap = (AdjustableArrowCap)lineCap;
                if (arrowCap.Filled) return null;
                else
                {
                    GraphicsPath graphicsPath = new GraphicsPath();
                    //here we set the LeftEnd as (-halfWidth, -height), RightEnd as (halfWidth, -height), and the other one as (0, 0)
                    graphicsPath.AddLine(new PointF(arrowCap.Width / 2, -arrowCap.Height), new PointF(0, 0));
                    graphicsPath.AddLine(new PointF(-arrowCap.Width / 2, -arrowCap.Height), new PointF(0, 0));
                    if (pen.Width <= 1f)
                    {
                        graphicsPath.Transform(new Matrix(2, 0, 0, 2, 0, 0));
                    }
                    return graphicsPath;
                }
            }
            else if (lineCap is GarmenixCustomLineCap)
            {
                return ((GarmenixCustomLineCap)lineCap).StrokePath;
            }
            throw new ArgumentException("You should use GarmenixCustomLineCap instead of CustomLineCap");
        }

        /// <summary>
        /// Returns the points after the last point whose type has both bits of 129 set, that is
        /// CloseSubpath and Line. For 10 points with that mark at index 5, it returns points 6 to
        /// 9. Index 0 is never checked, so with no mark all points are returned, and a mark on the
        /// last point gives an empty array.
        /// </summary>
        private PointF[] GetFreePoints(GraphicsPath path)
        {
            PointF[] points = path.PathPoints;
            byte[] types = path.PathTypes;
            for (int i = path.PointCount - 1; i > 0; i--)
            {
                //if EndOfSubPath
                if (129 == (129 & path.PathTypes[i]))
                {
                    int newLen = path.PointCount - 1 - i;

                    points = new PointF[newLen];
                    types = new byte[newLen];
                    Array.Copy(path.PathPoints, i + 1, points, 0, newLen);
                    Array.Copy(path.PathTypes, i + 1, types, 0, newLen);
                    break;
                }
            }


            return points;
        }
        #endregion
    }
}
