/*
 * Turns a path figure's segments into PCL path operators, mapping each point through the shared
 * graphic-state writer's current matrix. The first point a figure emits becomes a SetCursor; later
 * points become line or Bezier operators. mPathFigureStart, set when a figure starts and cleared
 * by the first segment that writes a point, decides which of these is written. Arcs are split into
 * Bezier curves first, and a closed figure ends with CloseSubPath.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// Writes path figures as PCL path operators.
	/// </summary>
	internal class PclPathBuilder : GarmenixDocumentVisitor
	{
        [CXXRawPointerMember]
        private readonly PclWriter mWriter;
        [CXXRawPointerMember]
        private readonly PclGraphicStateWriter mPclGraphicStateWriter;

        /// <summary>
        /// True from a figure's start until its first point is written; it stays true through empty
        /// poly-line segments and through arcs that yield no curves.
        /// </summary>
        private bool mPathFigureStart;

        public PclPathBuilder(TextHandler textHandler, PclWriter writer, PclGraphicStateWriter pclGraphicStateWriter)
            : base(textHandler)
        {
            this.mWriter = writer;
            this.mPclGraphicStateWriter = pclGraphicStateWriter;
        }

        public PclPathBuilder(TextHandler textHandler, PclWriter writer, PclGraphicStateWriter pclGraphicStateWriter,
            bool isScanPath)
            : base(textHandler, isScanPath)
        {
            this.mWriter = writer;
            this.mPclGraphicStateWriter = pclGraphicStateWriter;
        }

        public override void VisitPathFigureStart(GarmenixPathFigure pathFigure)
        {
            this.mPathFigureStart = true;
        }

        public override void VisitPathFigureEnd(GarmenixPathFigure pathFigure)
        {
            // Closing is skipped while the flag is still set, so a closed figure that wrote no
            // points emits nothing.
            if (!mPathFigureStart && pathFigure.IsClosed)
            {
                PclOperator pclOperator = new PclOperator(PclOperatorType.CloseSubPath, null);
                pclOperator.Write(this.mWriter);
            }
        }

        public override void VisitPolyLineSegment(GarmenixPolyLineSegment segment)
        {
            if (segment.Points.Count <= 0)
            {
                return;
            }

            // Example: with the flag set, points A, B, C give SetCursor A and then lines to B and
            // C. With it cleared, the same points give three lines, which join this segment to the
            // previous one.
            for (int i = 0; i < segment.Points.Count; i++)
            {
                if (this.mPathFigureStart)
                {
                    this.MoveTo((PointF)segment.Points[0]); // first point
                    this.mPathFigureStart = false;
                }
                else
                {
                    PointF point = (PointF)segment.Points[i];
                    this.LineTo(point);
                }
            }
        }

        public override void VisitArcSegment(GarmenixArcSegment segment)
        {
            // An arc with no curves writes nothing and leaves the flag unchanged. Otherwise its
            // first curve's start opens the figure or is joined by a straight line, and each curve
            // adds one Bezier operator.
            BezierCurve[] bezierCurves = segment.ToBezierCurves();
            if (bezierCurves.Length == 0)
            {
                return;
            }
            BezierCurve firstBezierCurve = bezierCurves[0];
            if (this.mPathFigureStart)
            {
                this.MoveTo(firstBezierCurve.StartPoint);
                this.mPathFigureStart = false;
            }
            else
            {
                this.LineTo(firstBezierCurve.StartPoint);
            }


            for (int i = 0; i < bezierCurves.Length; i++)
            {
                PointF[] points = new PointF[3];
                points[0] = bezierCurves[i].ControlPoint1;
                points[1] = bezierCurves[i].ControlPoint2;
                points[2] = bezierCurves[i].EndPoint;

                this.CurveTo(points);
            }
        }

        public override void VisitBezierSegment(GarmenixBezierSegment segment)
        {
            // A Bezier segment writes a move or a line to the curve start, then one Bezier
            // operator to its end.
            if (this.mPathFigureStart)
            {
                this.MoveTo(segment.Curve.StartPoint);
                this.mPathFigureStart = false;
            }
            else
            {
                this.LineTo(segment.Curve.StartPoint);
            }

            PointF[] points = new PointF[3];
            points[0] = segment.Curve.ControlPoint1;
            points[1] = segment.Curve.ControlPoint2;
            points[2] = segment.Curve.EndPoint;

            this.CurveTo(points);
        }

        /// <summary>
        /// MoveTo and LineTo map one point through the current matrix before writing it.
        /// </summary>
        private void MoveTo(PointF point)
        {
            PointF transformedPoint = mPclGraphicStateWriter.Transform(point);

            PclSetCursorOperator node = new PclSetCursorOperator(transformedPoint);
            node.Write(mWriter);
        }

        private void LineTo(PointF point)
        {
            PointF transformedPoint = mPclGraphicStateWriter.Transform(point);

            PclLinePathOperator node = new PclLinePathOperator(transformedPoint);
            node.Write(mWriter);
        }

        private void CurveTo(PointF[] points)
        {
            PointF[] transformedPoints = mPclGraphicStateWriter.Transform(points);


            PclOperator node = new PclOperator(PclOperatorType.BezierPath, new List<PclAttribute>());
            // Control and end points are truncated toward zero to integer device coordinates, so
            // (10.8, -2.5) becomes (10, -2).
            node.AddAttribute(new PclAttribute(PclAttributeType.ControlPoint1, new Point((int)transformedPoints[0].X, (int)transformedPoints[0].Y)));
            node.AddAttribute(new PclAttribute(PclAttributeType.ControlPoint2, new Point((int)transformedPoints[1].X, (int)transformedPoints[1].Y)));
            node.AddAttribute(new PclAttribute(PclAttributeType.EndPoint, new Point((int)transformedPoints[2].X, (int)transformedPoints[2].Y)));
            node.Write(mWriter);
        }
    }
}
