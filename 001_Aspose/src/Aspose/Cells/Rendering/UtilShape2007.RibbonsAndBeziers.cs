/*
 * Builds GDI+ outline figures for curved ribbon autoshapes and supplies the Bezier and line math
 * they rely on. GetCurvedRibbonPath reads three adjust values, or defaults, and turns them into
 * offsets inside the shape rectangle. It then builds one cubic Bezier across the rectangle and
 * makes vertically shifted copies of it. Points on these curves come from
 * GetThridOrderBezierCurveValues, and GetNewBezierPoints splits a curve at a parameter so that
 * only a piece of it is drawn. The result is six paths whose open or closed form depends on
 * isFill. A line-intersection helper and a flip-code mapper are also shared here.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal partial struct UtilShape2007
    {
        #region fields
        /// <summary>
        /// A single Font instance, created once for the type and shared by every user of this
        /// field.
        /// </summary>
        internal static System.Drawing.Font DefaultFont = new System.Drawing.Font("Arial", 8);
        internal static string MaxWidth = "MAXWIDTH";
        internal static string EndLine = "ENDLINE";
        #endregion

        /// <summary>
        /// The six figures are returned in a fixed order: the centre block, the middle band, the
        /// right end, the left end, and two small fold pieces. When isFill is true, figures 3 to 6
        /// are closed for filling. When it is false, they stay open, so a stroke leaves out their
        /// closing edge.
        /// </summary>
        internal static GraphicsPath[] GetCurvedRibbonPath(BaseShapeDrawing _shape, bool isFill)
        {
            float adjustScale = 100000f;
            float curveWidth = 0;
            float partGap = 0;
            float connectionPartHeightOffset = 0;
            float twoSidePathVOffset = 0;
            float widthOfMiddlePart = 0;
            float x = _shape.OriginalRect.X;
            float y = _shape.OriginalRect.Y;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            long adj0 = 0, adj1 = 0, adj2 = 0;
            if (_shape.Geometry != null)
            {
                // All three defaults are used unless more than two adjust values exist, even when
                // one or two values are given.
                if (_shape.Geometry.AdjustValues.Count > 2)
                {
                    adj0 = Convert.ToInt64(_shape.Geometry.AdjustValues[0]);
                    adj1 = Convert.ToInt64(_shape.Geometry.AdjustValues[1]);
                    adj2 = Convert.ToInt64(_shape.Geometry.AdjustValues[2]);
                    // The clamp applies only to values read from the geometry and keeps the middle
                    // part at most 75% of the width.
                    if (adj1 > 75000)
                    {
                        adj1 = 75000;
                    }
                }
                else
                {
                    adj0 = 25000;
                    adj1 = 50000;
                    adj2 = 12500;
                }
            }
            else
            {
                adj0 = 25000;
                adj1 = 50000;
                adj2 = 12500;
            }
            // Adjust values are fractions of 100000. With the defaults on a 200x100 rect, the
            // connection offset is 25, the middle width is 100, the side offset is 12.5,
            // curveWidth is 50 and partGap is 75.
            connectionPartHeightOffset = adj0 / adjustScale * height;
            widthOfMiddlePart = (adj1 / adjustScale * width);
            twoSidePathVOffset = adj2 / adjustScale * height;
            curveWidth = width * 0.25f;
            partGap = (float)(height - connectionPartHeightOffset);
            // up stays true for every type except CurvedUpRibbon. When true, the base curve runs
            // near the bottom edge and bows toward y+height; otherwise it starts near the top.
            bool up = true;
            if (_shape.AutoShapeType == Aspose.Cells.Drawing.AutoShapeType.CurvedUpRibbon)
                up = false;
            float startY = twoSidePathVOffset;
            float endY = 0;
            if (up)
            {
                startY = height - twoSidePathVOffset;
                endY = height;
            }
            PointF firstBezierPathFirstP = new PointF(x, y + startY);
            PointF firstBezierPathLastP = new PointF(x + width, y + startY);
            PointF middleP = new PointF(x + width / 2, y + endY);
            // Both inner control points get this Y, so the cubic passes through middleP at t=0.5,
            // where P(0.5)=(y0+6C+y3)/8. With y0=y3=87.5 and middle 100, C=(800-175)/6≈104.17,
            // which gives (175+625)/8=100.
            float firstBTUAdjustY = (float)(8 * middleP.Y - firstBezierPathFirstP.Y - firstBezierPathLastP.Y) / 6;//gdi clac point
            // The inner control points sit 0.15 of the width either side of the centre, at x+0.35w
            // and x+0.65w.
            float middle = width * 0.3f; //for 3 bezier path
            PointF firstBBMidFirstP = new PointF((float)(firstBezierPathFirstP.X + width / 2 - middle / 2), firstBTUAdjustY);
            PointF firstBBMidLastP = new PointF((float)(firstBezierPathFirstP.X + width / 2 + middle / 2), firstBTUAdjustY);
            PointF firstBLPart2FirstP = new PointF(0f, 0f), firstBLPart3LastP = new PointF(0f, 0f);

            // This is the left end of the middle part, on the base curve. The parameter t is taken
            // as the horizontal fraction of the width, for example 50/200=0.25.
            firstBLPart2FirstP.X = x + width / 2 - widthOfMiddlePart / 2;
            float tForGetValueChange1 = (float)(firstBLPart2FirstP.X - x) / width;
            firstBLPart2FirstP.Y = (float)GetThridOrderBezierCurveValues(firstBezierPathFirstP.Y, firstBBMidFirstP.Y, firstBBMidLastP.Y, firstBezierPathLastP.Y, tForGetValueChange1);
            PointF[] newPoints = new PointF[2];
            // With isBefore false, this gives the control points of the curve's piece from t to 1.
            newPoints = GetNewBezierPoints(firstBezierPathFirstP, firstBBMidFirstP, firstBBMidLastP, firstBezierPathLastP, tForGetValueChange1, false);
            PointF firstBBMidTickAfterFirstP = newPoints[0], firstBBMidTickAfterMidP = newPoints[1];
            // The right end reuses the left end's Y. Both endpoints share one Y and both controls
            // share another, so the curve's height at t equals its height at 1-t.
            firstBLPart3LastP.X = firstBLPart2FirstP.X + widthOfMiddlePart;
            firstBLPart3LastP.Y = firstBLPart2FirstP.Y;
            // tPart3 is the middle width divided by the horizontal span of the piece from t to 1,
            // which is (w+wom)/2. Splitting that piece here with isBefore true keeps just the arc
            // over the middle part.
            float tPart3 = (float)widthOfMiddlePart / (width - (width - widthOfMiddlePart) / 2);
            PointF[] newPointsForPart3 = new PointF[2];
            newPointsForPart3 = GetNewBezierPoints(firstBLPart2FirstP, firstBBMidTickAfterFirstP, firstBBMidTickAfterMidP, firstBezierPathLastP, tPart3, true);
            PointF firstBBOneTickBeforeMidFirstP = newPointsForPart3[0], firstBBOneTickBeforeMidLastP = newPointsForPart3[1];

            // The middle arc is shifted by partGap, down or up depending on up, to form the band's
            // other edge.
            float vOffset = partGap;
            if (up)
                vOffset = -partGap;

            PointF bezierConnectionPart2FirstP = new PointF(firstBLPart2FirstP.X, firstBLPart2FirstP.Y + vOffset);
            PointF bezierConnectionPart2AfterFirstP = new PointF(firstBBOneTickBeforeMidFirstP.X, firstBBOneTickBeforeMidFirstP.Y + vOffset);
            PointF bezierConnectionPart2AfterLastP = new PointF(firstBBOneTickBeforeMidLastP.X, firstBBOneTickBeforeMidLastP.Y + vOffset);
            PointF bezierConnectionPart2LastP = new PointF(firstBLPart3LastP.X, firstBLPart3LastP.Y + vOffset);

            // This equals connectionPartHeightOffset minus twoSidePathVOffset. With the defaults
            // it is 25-12.5=12.5, and the sign is reversed when up.
            float secondPartVOffset = (float)height - twoSidePathVOffset - partGap;
            if (up)
                secondPartVOffset = -secondPartVOffset;


            PointF secondBFirstP = new PointF(firstBezierPathFirstP.X, (float)(firstBezierPathFirstP.Y + secondPartVOffset));
            PointF secondBMidFirstP = new PointF(firstBBMidFirstP.X, (float)(firstBBMidFirstP.Y + secondPartVOffset));
            PointF secondBMidLastP = new PointF(firstBBMidLastP.X, (float)(firstBBMidLastP.Y + secondPartVOffset));
            PointF secondBLastP = new PointF(firstBezierPathLastP.X, (float)(firstBezierPathLastP.Y + secondPartVOffset));

            PointF secondBLP1FirstP = secondBFirstP;
            PointF secondBLP2FirstP = new PointF(), secondBLP3LastP = new PointF();

            secondBLP2FirstP.X = firstBLPart2FirstP.X;
            secondBLP2FirstP.Y = (float)GetThridOrderBezierCurveValues(secondBFirstP.Y, secondBMidFirstP.Y, secondBMidLastP.Y, secondBLastP.Y, tForGetValueChange1);
            // isBefore gives the piece from 0 to t, which figure 4 later draws in reverse from the
            // cut point back to the left end.
            newPoints = GetNewBezierPoints(secondBFirstP, secondBMidFirstP, secondBMidLastP, secondBLastP, tForGetValueChange1, true);
            PointF secondBMidTickAfterFirstP = newPoints[0], secondBMidTickAfterMidP = newPoints[1];

            PointF secondBLP3EndP = secondBLastP;
            secondBLP3LastP.X = firstBLPart3LastP.X;
            // The right cut mirrors the left one at 1-t, and its piece from there to the end forms
            // figure 3's inner edge.
            secondBLP3LastP.Y = (float)GetThridOrderBezierCurveValues(secondBFirstP.Y, secondBMidFirstP.Y, secondBMidLastP.Y, secondBLastP.Y, 1 - tForGetValueChange1);
            newPoints = GetNewBezierPoints(secondBFirstP, secondBMidFirstP, secondBMidLastP, secondBLastP, 1 - tForGetValueChange1, false);
            PointF secondBMidTickBeforeFirstP = newPoints[0], secondBMidTickBeforeMidP = newPoints[1];
            // This shift puts the endpoints of the third curve on the rectangle's far edge:
            // y+height when up is false, and y when up is true.
            vOffset = (float)height - twoSidePathVOffset;
            if (up)
                vOffset = -vOffset;

            PointF bezierConnectionPart3FirstP = new PointF(firstBezierPathFirstP.X, (float)(firstBezierPathFirstP.Y + vOffset));
            PointF bezierConnectionPart3MidFirstP = new PointF(firstBBMidFirstP.X, (float)(firstBBMidFirstP.Y + vOffset));
            PointF bezierConnectionPart3MidLastP = new PointF(firstBBMidLastP.X, (float)(firstBBMidLastP.Y + vOffset));
            PointF bezierConnectionPart3LastP = new PointF(firstBezierPathLastP.X, (float)(firstBezierPathLastP.Y + vOffset));

            PointF thirdBFirstP = bezierConnectionPart3FirstP;
            PointF secondBFirstP1 = new PointF();
            // This point sits half a curveWidth inside the middle part. With the example values it
            // is at 50+25=75, so t2=0.375; the mirror point below is at 125.
            secondBFirstP1.X = x + width / 2 - widthOfMiddlePart / 2 + curveWidth / 2;
            float tForGetValueChange2 = (float)(secondBFirstP1.X - x) / width;
            secondBFirstP1.Y = (float)GetThridOrderBezierCurveValues(bezierConnectionPart3FirstP.Y, bezierConnectionPart3MidFirstP.Y, bezierConnectionPart3MidLastP.Y, bezierConnectionPart3LastP.Y, tForGetValueChange2);
            newPoints = GetNewBezierPoints(bezierConnectionPart3FirstP, bezierConnectionPart3MidFirstP, bezierConnectionPart3MidLastP, bezierConnectionPart3LastP, tForGetValueChange2, true);
            PointF bezierConnectionPart3MidTickAfterFirstP = newPoints[0], bezierConnectionPart3MidTickAfterLastP = newPoints[1];
            PointF thirdBLastP = bezierConnectionPart3LastP;
            PointF secondBMidFirstP1 = new PointF();
            secondBMidFirstP1.X = x + width / 2 + widthOfMiddlePart / 2 - curveWidth / 2;
            secondBMidFirstP1.Y = (float)GetThridOrderBezierCurveValues(bezierConnectionPart3FirstP.Y, bezierConnectionPart3MidFirstP.Y, bezierConnectionPart3MidLastP.Y, bezierConnectionPart3LastP.Y, 1 - tForGetValueChange2);
            newPoints = GetNewBezierPoints(bezierConnectionPart3FirstP, bezierConnectionPart3MidFirstP, bezierConnectionPart3MidLastP, bezierConnectionPart3LastP, 1 - tForGetValueChange2, false);
            PointF bezierConnectionPart3MidTickBeforeFirstP = newPoints[0], bezierConnectionPart3MidTickBeforeLastP = newPoints[1];
            PointF bezierConnectionPart2CutFirstP = new PointF();
            bezierConnectionPart2CutFirstP.X = secondBFirstP1.X;
            // alphaForP1 is (curveWidth/2)/middle width along the band's inner arc, for example
            // 25/100=0.25.
            float alphaForP1 = (bezierConnectionPart2CutFirstP.X - bezierConnectionPart2FirstP.X) / widthOfMiddlePart;
            bezierConnectionPart2CutFirstP.Y = (float)GetThridOrderBezierCurveValues(bezierConnectionPart2FirstP.Y, bezierConnectionPart2AfterFirstP.Y, bezierConnectionPart2AfterLastP.Y, bezierConnectionPart2LastP.Y, alphaForP1);
            newPoints = GetNewBezierPoints(bezierConnectionPart2FirstP, bezierConnectionPart2AfterFirstP, bezierConnectionPart2AfterLastP, bezierConnectionPart2LastP, alphaForP1, true);
            PointF bezierConnectionPart2MidTickAfterFirstP = newPoints[0], bezierConnectionPart2MidTickAfterLastP = newPoints[1];
            PointF secondBMidTickBeforeFirstP1 = new PointF();
            secondBMidTickBeforeFirstP1.X = secondBMidFirstP1.X;
            // The right cut reuses the left cut's Y instead of evaluating the curve at 1-alpha.
            secondBMidTickBeforeFirstP1.Y = bezierConnectionPart2CutFirstP.Y;
            newPoints = GetNewBezierPoints(bezierConnectionPart2FirstP, bezierConnectionPart2AfterFirstP, bezierConnectionPart2AfterLastP, bezierConnectionPart2LastP, 1 - alphaForP1, false);
            PointF bezierConnectionPart2MidTickBeforeFirstP = newPoints[0], bezierConnectionPart2MidTickBeforeLastP = newPoints[1];
            // This curve lies half a partGap beyond the second curve. With the defaults,
            // 12.5+37.5=50. It is sampled only at the 1/8 and 7/8 points of the width.
            vOffset = secondPartVOffset + partGap / 2;
            if (up)
                vOffset = secondPartVOffset - partGap / 2;

            PointF bezierConnectionPart4FirstP = new PointF(firstBezierPathFirstP.X, firstBezierPathFirstP.Y + vOffset);
            PointF bezierConnectionPart4MidFirstP = new PointF(firstBBMidFirstP.X, firstBBMidFirstP.Y + vOffset);
            PointF bezierConnectionPart4MidLastP = new PointF(firstBBMidLastP.X, firstBBMidLastP.Y + vOffset);
            PointF bezierConnectionPart4LastP = new PointF(firstBezierPathLastP.X, firstBezierPathLastP.Y + vOffset);

            PointF secondBMidFirstP2 = new PointF();
            secondBMidFirstP2.X = x + 0.125f * width;
            float alpharForP2 = (float)(secondBMidFirstP2.X - x) / width;
            secondBMidFirstP2.Y = (float)GetThridOrderBezierCurveValues(bezierConnectionPart4FirstP.Y, bezierConnectionPart4MidFirstP.Y, bezierConnectionPart4MidLastP.Y, bezierConnectionPart4LastP.Y, alpharForP2);
            PointF secondBMidLastP2 = new PointF();
            secondBMidLastP2.X = x + 0.875f * width;
            secondBMidLastP2.Y = secondBMidFirstP2.Y;

            GraphicsPath pathOfFigure1 = new GraphicsPath();

            // The centre block is the chord between the middle-part ends, running out to the
            // y+connectionPartHeightOffset line and closed.
            pathOfFigure1.AddLine(firstBLPart2FirstP, firstBLPart3LastP);
            pathOfFigure1.AddLine(firstBLPart3LastP, new PointF(firstBLPart3LastP.X, y + connectionPartHeightOffset));
            pathOfFigure1.AddLine(new PointF(firstBLPart3LastP.X, y + connectionPartHeightOffset), new PointF(firstBLPart2FirstP.X, y + connectionPartHeightOffset));
            pathOfFigure1.CloseFigure();

            GraphicsPath pathOfFigure2 = new GraphicsPath();
            // The middle band is the arc over the middle part, a side line, and the shifted arc
            // drawn in reverse, so the figure runs as one closed loop.
            pathOfFigure2.AddBezier(firstBLPart2FirstP, firstBBOneTickBeforeMidFirstP, firstBBOneTickBeforeMidLastP, firstBLPart3LastP);
            pathOfFigure2.AddLine(firstBLPart3LastP, bezierConnectionPart2LastP);
            pathOfFigure2.AddBezier(bezierConnectionPart2LastP, bezierConnectionPart2AfterLastP, bezierConnectionPart2AfterFirstP, bezierConnectionPart2FirstP);
            pathOfFigure2.CloseFigure();

            GraphicsPath pathOfFigure3 = new GraphicsPath();
            pathOfFigure3.AddBezier(secondBLP3LastP, secondBMidTickBeforeFirstP, secondBMidTickBeforeMidP, secondBLP3EndP);
            pathOfFigure3.AddLine(secondBLP3EndP, secondBMidLastP2);
            pathOfFigure3.AddLine(secondBMidLastP2, thirdBLastP);
            pathOfFigure3.AddBezier(thirdBLastP, bezierConnectionPart3MidTickBeforeLastP, bezierConnectionPart3MidTickBeforeFirstP, secondBMidFirstP1);
            if (isFill)
            {
                // Only for filling is the end piece joined back to the band corner and closed.
                pathOfFigure3.AddLine(secondBMidFirstP1, bezierConnectionPart2LastP);
                pathOfFigure3.CloseFigure();
            }

            GraphicsPath pathOfFigure4 = new GraphicsPath();
            pathOfFigure4.AddBezier(secondBLP2FirstP, secondBMidTickAfterMidP, secondBMidTickAfterFirstP, secondBLP1FirstP);
            pathOfFigure4.AddLine(secondBLP1FirstP, secondBMidFirstP2);
            pathOfFigure4.AddLine(secondBMidFirstP2, thirdBFirstP);
            pathOfFigure4.AddBezier(thirdBFirstP, bezierConnectionPart3MidTickAfterFirstP, bezierConnectionPart3MidTickAfterLastP, secondBFirstP1);
            if (isFill)
            {
                pathOfFigure4.AddLine(secondBFirstP1, bezierConnectionPart2FirstP);
                pathOfFigure4.CloseFigure();
            }


            GraphicsPath pathOfFigure5 = new GraphicsPath();
            pathOfFigure5.AddLine(secondBMidTickBeforeFirstP1, secondBMidFirstP1);
            pathOfFigure5.AddLine(secondBMidFirstP1, bezierConnectionPart2LastP);
            if (isFill)
            {
                // The closing curve is the band's inner arc from its right end back to the cut,
                // and it is added only for filling.
                pathOfFigure5.AddBezier(bezierConnectionPart2LastP, bezierConnectionPart2MidTickBeforeLastP, bezierConnectionPart2MidTickBeforeFirstP, secondBMidTickBeforeFirstP1);
            }

            GraphicsPath pathOfFigure6 = new GraphicsPath();
            pathOfFigure6.AddLine(bezierConnectionPart2CutFirstP, secondBFirstP1);
            pathOfFigure6.AddLine(secondBFirstP1, bezierConnectionPart2FirstP);
            if (isFill)
            {
                pathOfFigure6.AddBezier(bezierConnectionPart2FirstP, bezierConnectionPart2MidTickAfterFirstP, bezierConnectionPart2MidTickAfterLastP, bezierConnectionPart2CutFirstP);
            }

            return new GraphicsPath[] { pathOfFigure1, pathOfFigure2, pathOfFigure3, pathOfFigure4, pathOfFigure5, pathOfFigure6 };
        }
        /// <summary>
        /// Linear interpolation: t=0 gives v0, t=1 gives v1, and t=0.25 gives 0.75·v0+0.25·v1.
        /// </summary>
        internal static double GetFirstOrderBezierCurveValues(double v0, double v1, double t)
        {
            return (1 - t) * v0 + t * v1;
        }
        /// <summary>
        /// Quadratic Bernstein form; at t=0.5 it is (v0+2v1+v2)/4.
        /// </summary>
        internal static double GetSecondOrderBezierCurveValues(double v0, double v1, double v2, double t)
        {
            return (1 - t) * (1 - t) * v0 + 2 * t * (1 - t) * v1 + t * t * v2;
        }
        /// <summary>
        /// Cubic Bernstein form; at t=0.5 it is (v0+3v1+3v2+v3)/8. The callers apply it to one
        /// coordinate at a time.
        /// </summary>
        internal static double GetThridOrderBezierCurveValues(double v0, double v1, double v2, double v3, double t)//gdi point calc and adjust
        {
            return (1 - t) * (1 - t) * (1 - t) * v0 + 3 * t * (1 - t) * (1 - t) * v1 + 3 * t * t * (1 - t) * v2 + t * t * t * v3;
        }
        /// <summary>
        /// Needs at least four points, read as start, control1, control2 and end.
        /// </summary>
        internal static PointF[] GetNewBezierPoints(PointF[] points, float t, bool isBefore)
        {
            return GetNewBezierPoints(points[0], points[1], points[2], points[3], t, isBefore);
        }
        /// <summary>
        /// This is one step of de Casteljau splitting at t. With isBefore true, it returns the two
        /// inner controls of the piece from 0 to t, lerp(b0,b1) and quad(b0,b1,b2). Otherwise it
        /// returns those of the piece from t to 1, quad(b1,b2,b3) and lerp(b2,b3). The split point
        /// itself is not returned, and callers compute it with GetThridOrderBezierCurveValues.
        /// </summary>
        internal static PointF[] GetNewBezierPoints(PointF b0, PointF b1, PointF b2, PointF b3, float t, bool isBefore)
        {
            PointF[] pointsOfBeforeMid = new PointF[2];
            pointsOfBeforeMid[0] = new PointF();
            pointsOfBeforeMid[1] = new PointF();
            if (isBefore)
            {
                pointsOfBeforeMid[0].X = (float)GetFirstOrderBezierCurveValues(b0.X, b1.X, t);
                pointsOfBeforeMid[0].Y = (float)GetFirstOrderBezierCurveValues(b0.Y, b1.Y, t);
                pointsOfBeforeMid[1].X = (float)GetSecondOrderBezierCurveValues(b0.X, b1.X, b2.X, t);
                pointsOfBeforeMid[1].Y = (float)GetSecondOrderBezierCurveValues(b0.Y, b1.Y, b2.Y, t);
            }
            else
            {
                pointsOfBeforeMid[0].X = (float)GetSecondOrderBezierCurveValues(b1.X, b2.X, b3.X, t);
                pointsOfBeforeMid[0].Y = (float)GetSecondOrderBezierCurveValues(b1.Y, b2.Y, b3.Y, t);
                pointsOfBeforeMid[1].X = (float)GetFirstOrderBezierCurveValues(b2.X, b3.X, t);
                pointsOfBeforeMid[1].Y = (float)GetFirstOrderBezierCurveValues(b2.Y, b3.Y, t);
            }
            return pointsOfBeforeMid;
        }
        /// <summary>
        /// Each two-point array is treated as an infinite line in slope-intercept form. For
        /// example, (0,0)-(2,2) and (0,2)-(2,0) give k1=1, c1=0, k2=-1, c2=2, so x=-(0-2)/2=1 and
        /// y=1.
        /// </summary>
        internal static bool GetIntersectionPointOfTowLines(PointF[] line1, PointF[] line2, out PointF intersectionPoint)
        {
            float k1, k2, c1, c2;
            intersectionPoint = new PointF();
            float dX1 = line1[0].X - line1[1].X;
            float dX2 = line2[0].X - line2[1].X;
            // Two vertical lines return false, whether they coincide or not, and intersectionPoint
            // stays at the origin.
            if (0 == dX1 && 0 == dX2)
                return false;
            // When one line is vertical, its X is fixed and the other line's equation gives Y.
            if (0 == dX1)
            {
                k2 = (line2[0].Y - line2[1].Y) / dX2;
                c2 = line2[0].Y - k2 * line2[0].X;
                intersectionPoint.X = line1[0].X;
                intersectionPoint.Y = k2 * line1[0].X + c2;
            }
            else if (0 == dX2)
            {
                k1 = (line1[0].Y - line1[1].Y) / dX1;
                c1 = line1[0].Y - k1 * line1[0].X;
                intersectionPoint.X = line2[0].X;
                intersectionPoint.Y = k1 * line2[0].X + c1;
            }
            else
            {
                k1 = (line1[0].Y - line1[1].Y) / dX1;
                c1 = line1[0].Y - k1 * line1[0].X;
                k2 = (line2[0].Y - line2[1].Y) / dX2;
                c2 = line2[0].Y - k2 * line2[0].X;
                // Equal slopes, which means parallel or identical lines, return false. The float
                // comparison is exact.
                if (k1 == k2)
                    return false;
                intersectionPoint.X = -(c1 - c2) / (k1 - k2);
                intersectionPoint.Y = k1 * intersectionPoint.X + c1;
            }
            return true;
        }
        /// <summary>
        /// Maps the flip pair to a code: neither gives 1, vertical only gives 2, both give 3, and
        /// horizontal only gives 4.
        /// </summary>
        internal static int GetFlipType(bool flipH, bool flipV)
        {
            int result = 1;
            if (!flipV && !flipH)
            {
                result = 1;
            }
            else if (flipV & flipH)
            {
                result = 3;
            }
            else if (flipV && !flipH)
            {
                result = 2;
            }
            else
            {
                result = 4;
            }
            return result;
        }
    }
}
