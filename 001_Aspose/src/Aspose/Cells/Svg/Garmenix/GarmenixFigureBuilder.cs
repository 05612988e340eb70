/*
 * Builds path geometry for SVG path curve commands and for circles, ellipses, polygons and
 * rectangles. Attribute strings become floats through the shared SvgSizeCalculator. Rounded
 * rectangle corners come from a corner radius builder that this instance owns. When an element has
 * a "transform" attribute, the finished polygon path or rectangle figure is passed to the shared
 * coordinate transformator. Each curve command keeps its absolute cubic control points in its own
 * pathPointsCalculated table, and a smooth command reads the previous command's table to mirror
 * its last control point, so commands must go through GetCurve in path order.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Svg.Model;
using Aspose.Cells.Svg.Renderers;
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Svg.Helpers;
using SkiaSharp;

namespace Aspose.Cells.Svg.Garmenix
{
    /// <summary>
    /// Turns shape elements and path commands into GarmenixPathFigure segments, resolving sizes through
    /// the size calculator and applying any "transform" attribute after the geometry is built.
    /// </summary>
    internal class GarmenixFigureBuilder
    {
        /// <summary>
        /// Shared converter from SVG length strings to floats. Every attribute value and point
        /// token read here is converted by its SvgSize, with the element passed for context.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private SvgSizeCalculator sizeCalculator;
        /// <summary>
        /// Applies an element's "transform" attribute to a path or figure that is already fully
        /// built. It is called only after all segments have been added.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private GarmenixCoordinatTransformator coordinatTransformator;

        /// <summary>
        /// Created in the constructor and used only by GetRectangleFigure to draw the four rounded
        /// sides.
        /// </summary>
        private GarmenixCornerRadiusBuilder radiusBuilder;

        internal GarmenixFigureBuilder(SvgSizeCalculator sizeCalculator, GarmenixCoordinatTransformator coordinatTransformator)
        {
            this.sizeCalculator = sizeCalculator;
            this.coordinatTransformator = coordinatTransformator;
            this.radiusBuilder = new GarmenixCornerRadiusBuilder();
        }

        /// <summary>
        /// Copies the values of pathRawPoints into a flat float array in key order 0, 1, 2, … and
        /// wraps them in one polyline segment. The table must be keyed by the ints 0 to Count-1 and
        /// hold boxed floats. A missing key gives null and a boxed double gives the wrong type, and
        /// either makes the unboxing cast throw.
        /// </summary>
        internal GarmenixPolyLineSegment GetPathLine(SvgNode element, Hashtable pathRawPoints, bool lineFilled)
        {
            float[] pathPoints = new float[pathRawPoints.Count];
            int i = 0;
            for (i = 0; i < pathRawPoints.Count; i++)
            {
                pathPoints[i] = (float)pathRawPoints[i];
            }

            var polyLineSegment = new GarmenixPolyLineSegment(pathPoints);
            return polyLineSegment;
        }

        /// <summary>
        /// Samples the cubic held in curve (start, two control points and end, as eight floats) at
        /// ratio evenly spaced t values from 0 to 1 inclusive. For ratio 5 the values are 0, 0.25,
        /// 0.5, 0.75 and 1. Ratio needs to be at least 2: with 1 the division is 0/0 and t is NaN,
        /// and with 0 an empty array comes back.
        /// </summary>
        internal static System.Drawing.PointF[] CurveToPointArray(float[] curve, int ratio)
        {
            System.Drawing.PointF[] points = new System.Drawing.PointF[ratio];
            for (int i = 0; i < ratio; i++)
            {
                float t = (float)i / (float)(ratio - 1);
                points[i] = SegmentBase.LocateBezierPoint(new System.Drawing.PointF(curve[0], curve[1]),
                    new System.Drawing.PointF(curve[2], curve[3]), new System.Drawing.PointF(curve[4], curve[5]),
                    new System.Drawing.PointF(curve[6], curve[7]), t);
            }

            return points;
        }

        /// <summary>
        /// Reads curve as x,y pairs in the order start, first control point, second control point,
        /// end, so it needs at least eight values.
        /// </summary>
        internal BezierCurve GetCurve(float[] curve)
        {
            return new BezierCurve()
            {
                StartPoint = new System.Drawing.PointF(curve[0], curve[1]),
                ControlPoint1 = new System.Drawing.PointF(curve[2], curve[3]),
                ControlPoint2 = new System.Drawing.PointF(curve[4], curve[5]),
                EndPoint = new System.Drawing.PointF(curve[6], curve[7])
            };
        }

        /// <summary>
        /// Mirrors startPoint through reflectionPoint, giving 2·reflectionPoint − startPoint. For
        /// start (1, 2) and reflection point (3, 3) the result is (5, 4).
        /// </summary>
        private System.Drawing.PointF GetReflection(System.Drawing.PointF startPoint, System.Drawing.PointF reflectionPoint)
        {
            return new System.Drawing.PointF()
            {
                X = reflectionPoint.X + (reflectionPoint.X - startPoint.X),
                Y = reflectionPoint.Y + (reflectionPoint.Y - startPoint.Y)
            };
        }

        /// <summary>
        /// Resolves one C, S, Q or T command, absolute or relative, into absolute cubic curves of
        /// eight floats each. prevPathXpos and prevPathYpos are the current point the command
        /// starts from. The curves are appended to pathCommand.pathPointsCalculated under keys
        /// equal to the current Count. Every eight-float group in that table then becomes a Bezier
        /// segment, including entries that were already there before the call. Any other command
        /// type appends nothing.
        /// </summary>
        internal ArrayList GetCurve(SvgNode element, ref SvgPathCommand pathCommand, SvgPathCommand prevPathCommand, bool isSegment, float prevPathXpos, float prevPathYpos)
        {
            float[] curve = new float[8];
            // C uses only the first six parameters: two control points and the end point. Relative
            // c adds each offset to the starting point, so a start of (10, 10) with c 1 2 3 4 5 6
            // gives the curve (10,10) (11,12) (13,14) (15,16).
            if (pathCommand.pathCommandType == PathCommand.CurveToAbsolute || pathCommand.pathCommandType == PathCommand.CurveToRelative)
            {
                curve[0] = prevPathXpos;
                curve[1] = prevPathYpos;
                if (pathCommand.pathCommandType == PathCommand.CurveToRelative)
                {
                    curve[2] = prevPathXpos + (float)pathCommand.pathPoints[0];
                    curve[3] = prevPathYpos + (float)pathCommand.pathPoints[1];
                    curve[4] = prevPathXpos + (float)pathCommand.pathPoints[2];
                    curve[5] = prevPathYpos + (float)pathCommand.pathPoints[3];
                    curve[6] = prevPathXpos + (float)pathCommand.pathPoints[4];
                    curve[7] = prevPathYpos + (float)pathCommand.pathPoints[5];
                }
                else
                {
                    curve[2] = (float)pathCommand.pathPoints[0];
                    curve[3] = (float)pathCommand.pathPoints[1];
                    curve[4] = (float)pathCommand.pathPoints[2];
                    curve[5] = (float)pathCommand.pathPoints[3];
                    curve[6] = (float)pathCommand.pathPoints[4];
                    curve[7] = (float)pathCommand.pathPoints[5];
                }

                // These stored absolute points are what a following S reads through
                // prevPathCommand to mirror this curve's second control point.
                foreach (var curveItem in curve)
                {
                    pathCommand.pathPointsCalculated.Add(pathCommand.pathPointsCalculated.Count, curveItem);
                }
            }
            else if (pathCommand.pathCommandType == PathCommand.SmoothCurveToAbsolute || pathCommand.pathCommandType == PathCommand.SmoothCurveToRelative)
            {
                // Each S group holds a second control point and an end point, which is four
                // numbers. A count that is not a multiple of four throws before anything is
                // appended.
                int multiple = pathCommand.pathPoints.Count % 4;
                if (multiple != 0)
                {
                    throw new Exception("Bezier curve parameter error! The number of parameters after S|s must be a multiple of 4.");
                }
				
                // Running current point. It starts at the command's start and moves to the end of
                // each appended curve, so every group's relative coordinates are measured from the
                // previous group's end.
                float tmpPrevPathXpos = prevPathXpos;
                float tmpPrevPathYpos = prevPathYpos;
				
                for (int i = 0; i < pathCommand.pathPoints.Count; i += 4)
                {
                    Array.Clear(curve, 0, curve.Length);
                    curve[0] = tmpPrevPathXpos;
                    curve[1] = tmpPrevPathYpos;

                    // Only the first group looks at the previous command. Later groups mirror the
                    // curve that this same command appended just before.
                    if (i == 0)
                    {
                        switch (prevPathCommand.pathCommandType)
                        {
                            case PathCommand.CurveToAbsolute:
                            case PathCommand.CurveToRelative:
                            case PathCommand.SmoothCurveToAbsolute:
                            case PathCommand.SmoothCurveToRelative:
                                // The last four stored values of a C or S command are its second
                                // control point and its end point. For a control point of (4, 6)
                                // and an end of (5, 5), the new first control point is (6, 4).
                                System.Drawing.PointF point = GetReflection(new System.Drawing.PointF((float)prevPathCommand.pathPointsCalculated[prevPathCommand.pathPointsCalculated.Count - 4], (float)prevPathCommand.pathPointsCalculated[prevPathCommand.pathPointsCalculated.Count - 3]),
                                    new System.Drawing.PointF((float)prevPathCommand.pathPointsCalculated[prevPathCommand.pathPointsCalculated.Count - 2], (float)prevPathCommand.pathPointsCalculated[prevPathCommand.pathPointsCalculated.Count - 1]));
                                curve[2] = point.X;
                                curve[3] = point.Y;
                                break;
                            default:
                                // After any other command there is nothing to mirror, so the first
                                // control point coincides with the current point.
                                curve[0] = prevPathXpos;
                                curve[1] = prevPathYpos;
                                curve[2] = prevPathXpos;
                                curve[3] = prevPathYpos;
                                break;
                        }
                    }
                    else
                    {
                        System.Drawing.PointF point = GetReflection(new System.Drawing.PointF((float)pathCommand.pathPointsCalculated[pathCommand.pathPointsCalculated.Count - 4], (float)pathCommand.pathPointsCalculated[pathCommand.pathPointsCalculated.Count - 3]),
                            new System.Drawing.PointF((float)pathCommand.pathPointsCalculated[pathCommand.pathPointsCalculated.Count - 2], (float)pathCommand.pathPointsCalculated[pathCommand.pathPointsCalculated.Count - 1]));
                        curve[2] = point.X;
                        curve[3] = point.Y;
                    }

                    // Relative s offsets are added to the running current point, not to the
                    // command's original start.
                    if (pathCommand.pathCommandType == PathCommand.SmoothCurveToRelative)
                    {
                        curve[4] = tmpPrevPathXpos + (float)pathCommand.pathPoints[i];
                        curve[5] = tmpPrevPathYpos + (float)pathCommand.pathPoints[1 + i];
                        curve[6] = tmpPrevPathXpos + (float)pathCommand.pathPoints[2 + i];
                        curve[7] = tmpPrevPathYpos + (float)pathCommand.pathPoints[3 + i];
                    }
                    else
                    {
                        curve[4] = (float)pathCommand.pathPoints[i];
                        curve[5] = (float)pathCommand.pathPoints[1 + i];
                        curve[6] = (float)pathCommand.pathPoints[2 + i];
                        curve[7] = (float)pathCommand.pathPoints[3 + i];
                    }

                    foreach (var curveItem in curve)
                    {
                        pathCommand.pathPointsCalculated.Add(pathCommand.pathPointsCalculated.Count, curveItem);
                    }


                    // Moves the running current point to the end point just stored, which is the
                    // last two entries.
                    tmpPrevPathXpos = (float)pathCommand.pathPointsCalculated[pathCommand.pathPointsCalculated.Count - 2];
                    tmpPrevPathYpos = (float)pathCommand.pathPointsCalculated[pathCommand.pathPointsCalculated.Count - 1];
                }
            }
            else if (pathCommand.pathCommandType == PathCommand.QuadraticCurveToAbsolute || pathCommand.pathCommandType == PathCommand.QuadraticCurveToRelative)
            {
                // Q has one control point and an end point, and relative q offsets are taken from
                // the starting point. The quadratic (start, control, end) goes through
                // SegmentBase.QuadraticToCubic, and its result is appended like a cubic.
                float[] quadratic = new float[6];
                quadratic[0] = prevPathXpos;
                quadratic[1] = prevPathYpos;
                if (pathCommand.pathCommandType == PathCommand.QuadraticCurveToRelative)
                {
                    quadratic[2] = prevPathXpos + (float)pathCommand.pathPoints[0];
                    quadratic[3] = prevPathYpos + (float)pathCommand.pathPoints[1];
                    quadratic[4] = prevPathXpos + (float)pathCommand.pathPoints[2];
                    quadratic[5] = prevPathYpos + (float)pathCommand.pathPoints[3];
                }
                else
                {
                    quadratic[2] = (float)pathCommand.pathPoints[0];
                    quadratic[3] = (float)pathCommand.pathPoints[1];
                    quadratic[4] = (float)pathCommand.pathPoints[2];
                    quadratic[5] = (float)pathCommand.pathPoints[3];
                }

                curve = SegmentBase.QuadraticToCubic(quadratic);
                foreach (var curveItem in curve)
                {
                    pathCommand.pathPointsCalculated.Add(pathCommand.pathPointsCalculated.Count, curveItem);
                }
            }
            else if (pathCommand.pathCommandType == PathCommand.SmoothQuadraticCurveToAbsolute || pathCommand.pathCommandType == PathCommand.SmoothQuadraticCurveToRelative)
            {
                float[] quadratic = new float[6];
                // T reflects only after Q or T. The mirrored point is the previous quadratic control
                // point, recovered from the stored cubic's second control point (Count-4, Count-3) and
                // end point, taken through the current point.
                switch (prevPathCommand.pathCommandType)
                {
                    case PathCommand.QuadraticCurveToAbsolute:
                    case PathCommand.QuadraticCurveToRelative:
                    case PathCommand.SmoothQuadraticCurveToAbsolute:
                    case PathCommand.SmoothQuadraticCurveToRelative:
                        quadratic[0] = prevPathXpos;
                        quadratic[1] = prevPathYpos;
                        // Example: a stored second control point of (4, 4) and an end of (5, 3)
                        // give the quadratic control point ((12−5)/2, (12−3)/2) = (3.5, 4.5),
                        // which is then mirrored.
                        System.Drawing.PointF contralPoint = GetReflection(new System.Drawing.PointF((3 * (float)prevPathCommand.pathPointsCalculated[prevPathCommand.pathPointsCalculated.Count - 4] - (float)prevPathCommand.pathPointsCalculated[prevPathCommand.pathPointsCalculated.Count - 2]) / 2, (3 * (float)prevPathCommand.pathPointsCalculated[prevPathCommand.pathPointsCalculated.Count - 3] - (float)prevPathCommand.pathPointsCalculated[prevPathCommand.pathPointsCalculated.Count - 1]) / 2), new System.Drawing.PointF(prevPathXpos, prevPathYpos));
                        quadratic[2] = contralPoint.X;
                        quadratic[3] = contralPoint.Y;
                        break;
                    default:
                        // Without a preceding Q or T, the control point equals the current point,
                        // so the curve runs straight to the end point.
                        quadratic[0] = prevPathXpos;
                        quadratic[1] = prevPathYpos;
                        quadratic[2] = prevPathXpos;
                        quadratic[3] = prevPathYpos;
                        break;
                }

                // T uses only its first two parameters, the end point. Relative t adds them to the
                // starting point.
                if (pathCommand.pathCommandType == PathCommand.SmoothQuadraticCurveToRelative)
                {
                    quadratic[4] = prevPathXpos + (float)pathCommand.pathPoints[0];
                    quadratic[5] = prevPathYpos + (float)pathCommand.pathPoints[1];
                }
                else
                {
                    quadratic[4] = (float)pathCommand.pathPoints[0];
                    quadratic[5] = (float)pathCommand.pathPoints[1];
                }

                curve = SegmentBase.QuadraticToCubic(quadratic);
                foreach (var curveItem in curve)
                {
                    pathCommand.pathPointsCalculated.Add(pathCommand.pathPointsCalculated.Count, curveItem);
                }
            }

            ArrayList res = new ArrayList();


            // Walks the table eight floats at a time (start, two controls, end), so its entries
            // must come in complete groups of eight.
            for (int i = 0; i < pathCommand.pathPointsCalculated.Count; i += 8)
            {
                GarmenixBezierSegment pathSegment = new GarmenixBezierSegment(new BezierCurve()
                {
                    StartPoint = new System.Drawing.PointF((float)pathCommand.pathPointsCalculated[i], (float)pathCommand.pathPointsCalculated[1 + i]),
                    ControlPoint1 = new System.Drawing.PointF((float)pathCommand.pathPointsCalculated[2 + i], (float)pathCommand.pathPointsCalculated[3 + i]),
                    ControlPoint2 = new System.Drawing.PointF((float)pathCommand.pathPointsCalculated[4 + i], (float)pathCommand.pathPointsCalculated[5 + i]),
                    EndPoint = new System.Drawing.PointF((float)pathCommand.pathPointsCalculated[6 + i], (float)pathCommand.pathPointsCalculated[7 + i])
                });
                res.Add(pathSegment);
            }

            return res;
        }
        

        /// <summary>
        /// Reads cx, cy and r through the size calculator. Looping over the element's own keys
        /// converts each present attribute once, and an absent one stays 0, so a circle without r
        /// has radius 0. Each eight-float array from SegmentBase.CircleToCurve becomes one Bezier
        /// segment, in list order.
        /// </summary>
        internal GarmenixPathFigure GetCircle(SvgNode element, bool useTagShape)
        {
            float spaceLeft = 0;
            float spaceTop = 0;
            float radius = 0;

            foreach (var item in element.Properties.Keys)
            {
                switch (item.ToString())
                {
                    case "cx":
                        spaceLeft = sizeCalculator.SvgSize(element.Properties["cx"].ToString(), "cx", element);
                        break;
                    case "cy":
                        spaceTop = sizeCalculator.SvgSize(element.Properties["cy"].ToString(), "cy", element);
                        break;
                    case "r":
                        radius = sizeCalculator.SvgSize(element.Properties["r"].ToString(), "r", element);
                        break;
                    
                }
            }

            var circleCurve = SegmentBase.CircleToCurve(radius, spaceLeft, spaceTop);
            GarmenixPathFigure figure = new GarmenixPathFigure();
            for (int i = 0; i < circleCurve.Count; i++)
            {
                float[] curve = (float[])circleCurve[i];
                
                GarmenixBezierSegment pathSegment = new GarmenixBezierSegment(new BezierCurve()
                {
                    StartPoint = new System.Drawing.PointF(curve[0], curve[1]),
                    
                    ControlPoint1 = new System.Drawing.PointF(curve[2], curve[3]),
                    ControlPoint2 = new System.Drawing.PointF(curve[4], curve[5]),
                    EndPoint = new System.Drawing.PointF(curve[6], curve[7])
                });

                figure.Add(pathSegment);
            }

            return figure;
        }

        /// <summary>
        /// Fills in the element's defaults with InitDefault first, then reads cx, cy, rx and ry.
        /// Any that are still absent stay 0.
        /// </summary>
        internal GarmenixPathFigure GetEllipse(SvgNode element)
        {
            element.InitDefault();
            float spaceLeft = 0;
            float spaceTop = 0;
            float radiusX = 0;
            float radiusY = 0;

            foreach (var item in element.Properties.Keys)
            {
                switch (item.ToString())
                {
                    case "cx":
                        spaceLeft = sizeCalculator.SvgSize(element.Properties["cx"].ToString(), "cx", element);
                        break;
                    case "rx":
                        radiusX = sizeCalculator.SvgSize(element.Properties["rx"].ToString(), "rx", element);
                        break;
                    case "cy":
                        spaceTop = sizeCalculator.SvgSize(element.Properties["cy"].ToString(), "cy", element);
                        break;
                    case "ry":
                        radiusY = sizeCalculator.SvgSize(element.Properties["ry"].ToString(), "ry", element);
                        break;
                }
            }

            // Here width and height hold the left and top edges of the bounding box, and the
            // doubled radii give its size. For cx 50, cy 40, rx 20 and ry 10, the call is
            // EllipseToCurve(30, 30, 40, 20).
            float width = spaceLeft - radiusX;
            float height = spaceTop - radiusY;
            float radiusWidth = radiusX * 2;
            float radiusHeight = radiusY * 2;
            
            var ellipseCurve = SegmentBase.EllipseToCurve(width, height, radiusWidth, radiusHeight);

            GarmenixPathFigure pathFigure = new GarmenixPathFigure();
            for (int i = 0; i < ellipseCurve.Count; i++)
            {
                float[] curve = (float[])ellipseCurve[i];
                
                GarmenixBezierSegment pathSegment = new GarmenixBezierSegment(new BezierCurve()
                {
                    StartPoint = new System.Drawing.PointF(curve[0], curve[1]),
                    
                    ControlPoint1 = new System.Drawing.PointF(curve[2], curve[3]),
                    ControlPoint2 = new System.Drawing.PointF(curve[4], curve[5]),
                    EndPoint = new System.Drawing.PointF(curve[6], curve[7])
                });

                pathFigure.Add(pathSegment);
            }

            return pathFigure;
        }

        /// <summary>
        /// Builds a path with one figure holding one polyline through the element's points. The
        /// transform, if any, is applied to the whole path once it is assembled.
        /// </summary>
        internal GarmenixPath GetPolygon(SvgNode element, bool closePath)
        {
            var points = GetPolygonPoints(element, closePath, true);
            GarmenixPath path = new GarmenixPath();
            var figure = new GarmenixPathFigure();
            GarmenixPolyLineSegment pathSegment = new GarmenixPolyLineSegment(points);
            
            figure.Add(pathSegment);

            path.Add(figure);

            if (element.Properties.ContainsKey("transform"))
            {
                coordinatTransformator.Transform(element, path);
            }

            return path;
        }
        
        /// <summary>
        /// Splits the points attribute on commas and spaces into a flat x, y, x, y array. Each
        /// non-blank token is converted by SvgSize with an empty attribute name. For "10,20 30,40"
        /// with closePath set, the result is 10, 20, 30, 40, 10, 20. A missing attribute becomes an
        /// empty string through Convert.ToString.
        /// </summary>
        internal float[] GetPolygonPoints(SvgNode element, bool closePath, bool translateAxis) {

            var polyPoints =  SvgCommonHelper.StringSplit(Convert.ToString(element.Properties["points"]), new string[]{",", " "});
            var points = new float[polyPoints.Length];
            if (closePath)
            {
                points = new float[polyPoints.Length + 2];
            }

            int i = 0;
            bool xVal = false;
            foreach (var poly in polyPoints)
            {
                // Blank tokens, if the splitter yields any, take no slot. The unused tail is cut
                // off by the resize below.
                if (string.IsNullOrEmpty(poly.Trim()))
                {
                    continue;
                }

                // xVal alternates, so tokens are taken as x, then y, then x again.
                if (!xVal)
                {
                    points[i] = sizeCalculator.SvgSize(poly.Trim(), string.Empty, element);
                    xVal = true;
                }
                else
                {
                    if (translateAxis)
                    {
                        points[i] = sizeCalculator.SvgSize(poly.Trim(), string.Empty, element);
                    }
                    else
                    {
                        points[i] = sizeCalculator.SvgSize(poly.Trim(), string.Empty, element);
                    }

                    xVal = false;
                }

                i++;

            }
            // Repeats the first x, y at the end. With no tokens at all, the result is the pair 0,
            // 0 from the array's default values.
            if (closePath)
            {
                points[i] = points[0];
                points[i + 1] = points[1];
            }

            // i counts the converted tokens, so the array shrinks to exactly those values plus the
            // closing pair, if any.
            Array.Resize(ref points, closePath ? i + 2 : i);
            return points;
        }
        
        /// <summary>
        /// Fills in defaults with InitDefault. If x, y, width or height is still missing after
        /// that, it returns an empty figure that is neither closed nor transformed. Otherwise it
        /// builds a plain rectangle, or four rounded sides when rx or ry is present, then marks the
        /// figure closed and applies any transform.
        /// </summary>
        internal GarmenixPathFigure GetRectangleFigure(SvgNode element){
            GarmenixPathFigure rectPath = new GarmenixPathFigure();
            element.InitDefault();
            if (!element.Properties.ContainsKey("x") || !element.Properties.ContainsKey("y") || !element.Properties.ContainsKey("width") || !element.Properties.ContainsKey("height"))
            {
                return rectPath;
            }

            float rectWidth = sizeCalculator.SvgSize(element.Properties["width"].ToString(), "width", element);
            float rectHeight = sizeCalculator.SvgSize(element.Properties["height"].ToString(), "height", element);
            float rectX = sizeCalculator.SvgSize(element.Properties["x"].ToString(), "x", element);
            float rectY = sizeCalculator.SvgSize(element.Properties["y"].ToString(), "y", element);
            
            // The same rx,ry pair is used for both corners of every side. A radius whose attribute
            // is absent takes the other's value.
            if (element.Properties.ContainsKey("rx") || element.Properties.ContainsKey("ry"))
            {
               
                var rectangle = new System.Drawing.RectangleF(rectX, rectY, rectWidth, rectHeight);
                float horizontalRadius = 0;
                float verticalRadius = 0;

                if (element.Properties.ContainsKey("rx"))
                {
                    horizontalRadius = sizeCalculator.SvgSize(element.Properties["rx"].ToString(), "rx", element);
                }
                if (element.Properties.ContainsKey("ry"))
                {
                    verticalRadius = sizeCalculator.SvgSize(element.Properties["ry"].ToString(), "ry", element);
                }
                else
                {
                    verticalRadius = horizontalRadius;
                }
                if (!element.Properties.ContainsKey("rx"))
                {
                    horizontalRadius = verticalRadius;
                }

                // Sides are appended in the order top, right, bottom, left. Each side keeps the
                // segment order that the radius builder returns.
                var tmpPath = radiusBuilder.DrawTopRoundedLine(rectangle, new System.Drawing.PointF(horizontalRadius, verticalRadius), new System.Drawing.PointF(horizontalRadius, verticalRadius));

                for (int i = 0; i < tmpPath.Count; i++)
                {
                    rectPath.Add(tmpPath[i]);
                }
                
                tmpPath = radiusBuilder.DrawRightRoundedLine(rectangle, new System.Drawing.PointF(horizontalRadius, verticalRadius),
                    new System.Drawing.PointF(horizontalRadius, verticalRadius));
                
                for (int i = 0; i < tmpPath.Count; i++)
                {
                    rectPath.Add(tmpPath[i]);
                }
                
             
                tmpPath = radiusBuilder.DrawBottomRoundedLine(rectangle, new System.Drawing.PointF(horizontalRadius, verticalRadius),
                    new System.Drawing.PointF(horizontalRadius, verticalRadius));
                
                for (int i = 0; i < tmpPath.Count; i++)
                {
                    rectPath.Add(tmpPath[i]);
                }
               
                tmpPath = radiusBuilder.DrawLeftRoundedLine(rectangle, new System.Drawing.PointF(horizontalRadius, verticalRadius),
                    new System.Drawing.PointF(horizontalRadius, verticalRadius));
                
                for (int i = 0; i < tmpPath.Count; i++)
                {
                    rectPath.Add(tmpPath[i]);
                }
                
            }
            else
            {
                // Without rx or ry, the figure gets an axis-aligned rectangle from AddRectangle,
                // with no rounding.
                rectPath.AddRectangle(new System.Drawing.RectangleF(rectX, rectY,
                    rectWidth, rectHeight)
                );
            }

            // Both branches are marked closed before the transform is applied.
            rectPath.IsClosed = true;
            if (element.Properties.ContainsKey("transform"))
            {
                coordinatTransformator.Transform(element, rectPath);
            }

            return rectPath;

        }
    }
}
