/*
 * Emits PCL state-setting operators through a PclWriter while keeping the current values in a
 * PclGraphicState, so each setter writes only when the value differs from the cached one.
 * SaveGraphicState and RestoreGraphicState pair a PushGS/PopGS operator in the output with a
 * push/pop of a cloned state on a local stack. This keeps the cache in step with the device state,
 * so saves and restores must be balanced. The Transform helpers map points and rectangles through
 * the current state's matrix, which UpdateTransformationMatrix changes in place.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PclGraphicStateWriter
    {
        /// <summary>
        /// Holds clones of earlier states, most recent on top; popping an empty Stack throws
        /// InvalidOperationException.
        /// </summary>
        Stack mGraphicStateStack = new Stack();
        PclGraphicState mGraphicState;
        readonly PclWriter mWriter;

        internal PclGraphicStateWriter(PclWriter writer)
        {
            mWriter = writer;
            mGraphicState = new PclGraphicState();
        }

        internal PclGraphicState GraphicState
        {
            get { return mGraphicState; }
        }

        #region State Writer
        internal void WriteColor(System.Drawing.Color color, bool isStroking)
        {
            if (isStroking)
            {
                // The comparison includes alpha through ToArgb, while the attribute carries only
                // the R, G and B bytes.
                if (color.ToArgb() == mGraphicState.PenColor.ToArgb()) return;

                mGraphicState.PenColor = color;
                PclOperator colorOperator = new PclOperator(PclOperatorType.SetPenSource, new List<PclAttribute>());
                colorOperator.AddAttribute(new PclAttribute(PclAttributeType.RGBColor, new byte[] { color.R, color.G, color.B }));
                colorOperator.Write(mWriter);
            }
            else
            {
                if (color.ToArgb() == mGraphicState.BrushColor.ToArgb()) return;

                mGraphicState.BrushColor = color;
                PclOperator colorOperator = new PclOperator(PclOperatorType.SetBrushSource, new List<PclAttribute>());
                colorOperator.AddAttribute(new PclAttribute(PclAttributeType.RGBColor, new byte[] { color.R, color.G, color.B }));
                colorOperator.Write(mWriter);
            }
        }

        internal void WriteLineWidth(float lineWidth)
        {
            // Exact float comparison against the cached width. The attribute value is truncated
            // toward zero, e.g. 2.7 is written as 2 while the cache keeps 2.7.
            if (lineWidth == mGraphicState.PenWidth) return;

            mGraphicState.PenWidth = lineWidth;
            PclOperator lineWidthOperator = new PclOperator(PclOperatorType.SetPenWidth, new List<PclAttribute>());
            lineWidthOperator.AddAttribute(new PclAttribute(PclAttributeType.PenWidth, (int)lineWidth));
            lineWidthOperator.Write(mWriter);
        }

        internal void WriteLineCap(int lineCap)
        {
            if (lineCap == mGraphicState.LineCap) return;

            mGraphicState.LineCap = lineCap;
            PclOperator lineCapOperator = new PclOperator(PclOperatorType.SetLineCap, new List<PclAttribute>());
            lineCapOperator.AddAttribute(new PclAttribute(PclAttributeType.LineCapStyle, lineCap));
            lineCapOperator.Write(mWriter);
        }

        internal void WriteLineJoin(int lineJoin)
        {
            if (lineJoin == mGraphicState.LineJoin) return;

            mGraphicState.LineJoin = lineJoin;
            PclOperator lineJoinOperator = new PclOperator(PclOperatorType.SetLineJoin, new List<PclAttribute>());
            lineJoinOperator.AddAttribute(new PclAttribute(PclAttributeType.LineJoinStyle, lineJoin));
            lineJoinOperator.Write(mWriter);
        }

        internal void WriteMiterLimit(float miterLimit)
        {
            if (miterLimit == mGraphicState.MiterLimit) return;

            mGraphicState.MiterLimit = miterLimit;
            PclOperator miterLimitOperator = new PclOperator(PclOperatorType.SetMiterLimit, new List<PclAttribute>());
            // Truncated to int like the pen width, e.g. 10.9 is written as 10.
            miterLimitOperator.AddAttribute(new PclAttribute(PclAttributeType.MiterLength, (int)miterLimit));
            miterLimitOperator.Write(mWriter);
        }

        /// <summary>
        /// Not cached, so a dash pattern is written on every call. Each entry and the offset are
        /// truncated to int, e.g. {20.5, 10} with phase 3.9 gives pattern {20, 10} and offset 3.
        /// </summary>
        internal void WriteDashPattern(float[] dashArray, float dashPhase)
        {
            PclOperator dashStyleOperator = new PclOperator(PclOperatorType.SetLineDash, new List<PclAttribute>());
            dashStyleOperator.AddAttribute(new PclAttribute(PclAttributeType.DashOffset, (int)dashPhase));

            int[] pattern = new int[dashArray.Length];
            for (int i = 0; i < pattern.Length; i++)
            {
                pattern[i] = (int)dashArray[i];
            }
            dashStyleOperator.AddAttribute(new PclAttribute(PclAttributeType.LineDashStyle, pattern));
            dashStyleOperator.Write(mWriter);
        }

        internal void WriteClippingPath(GarmenixPath clip)
        {
            // The builder gets the same writer and this state writer. The clip operator is written
            // after Accept returns, so it follows whatever the builder writes and intersects the
            // clip with that path's interior.
            PclPathBuilder pathBuilder = new PclPathBuilder(null, mWriter, this, true);
            clip.Accept(pathBuilder);

            PclOperator clipOperator = new PclOperator(PclOperatorType.SetClipIntersect, new List<PclAttribute>());
            clipOperator.AddAttribute(new PclAttribute(PclAttributeType.ClipRegion, PclClipRegionAttrValueType.Interior));
            clipOperator.Write(mWriter);
        }

        internal void SaveGraphicState()
        {
            // PushGS goes out before the clone is pushed, and RestoreGraphicState mirrors this, so
            // the device and cache stack depths stay equal.
            PclOperator pushGSOperator = new PclOperator(PclOperatorType.PushGS, null);
            pushGSOperator.Write(mWriter);

            mGraphicStateStack.Push(mGraphicState.Clone());
        }

        internal void RestoreGraphicState()
        {
            PclOperator popGSOperator = new PclOperator(PclOperatorType.PopGS, null);
            popGSOperator.Write(mWriter);

            // Replaces the cached state object entirely, dropping any changes made since the
            // matching save.
            mGraphicState = mGraphicStateStack.Pop() as PclGraphicState;
        }
        #endregion

        #region Transformation
        internal void UpdateTransformationMatrix(Matrix matrix)
        {
            // Matrix.Multiply defaults to MatrixOrder.Prepend, so the given matrix is applied to
            // points before the existing one. Example: with the initial scale of 20, prepending a
            // translation by (1, 0) maps x to 20x + 20.
            mGraphicState.TransformationMatrix.Multiply(matrix);
        }

        internal PointF Transform(PointF point)
        {
            PointF[] vertices = new PointF[1];
            vertices[0] = point;
            mGraphicState.TransformationMatrix.TransformPoints(vertices);

            return vertices[0];
        }

        /// <summary>
        /// Every element must be a PointF. The copy into a new array leaves the caller's list
        /// unchanged, since TransformPoints overwrites the array it is given.
        /// </summary>
        internal PointF[] Transform(ArrayList pointList)
        {
            PointF[] vertices = new PointF[pointList.Count];
            for (int i = 0; i < pointList.Count; i++)
            {
                PointF point = (PointF)pointList[i];
                vertices[i] = new System.Drawing.PointF(point.X, point.Y);
            }
            mGraphicState.TransformationMatrix.TransformPoints(vertices);

            return vertices;
        }

        internal PointF[] Transform(PointF[] pointList)
        {
            return Transform(pointList, mGraphicState.TransformationMatrix);
        }

        internal static PointF[] Transform(PointF[] pointList, Matrix matrix)
        {
            // Copied first because TransformPoints works in place.
            PointF[] vertices = new PointF[pointList.Length];
            for (int i = 0; i < pointList.Length; i++)
            {
                PointF point = pointList[i];
                vertices[i] = new System.Drawing.PointF(point.X, point.Y);
            }
            matrix.TransformPoints(vertices);

            return vertices;
        }

        internal RectangleF Transform(RectangleF rect)
        {
            return Transform(rect, mGraphicState.TransformationMatrix);
        }

        internal static RectangleF Transform(RectangleF rect, Matrix matrix)
        {
            // Returns the axis-aligned bounding box of the four transformed corners. Example: rect
            // (1, 1, 2, 3) under the initial scale of 20 spans (20, 20) to (60, 80), giving (20,
            // 20, 40, 60). Under a rotation the box is larger than the rectangle itself.
            PointF[] vertices = new PointF[]
			 {
					 new PointF(rect.Left,  rect.Top),
					 new PointF(rect.Right, rect.Top),
					 new PointF(rect.Right, rect.Bottom),
					 new PointF(rect.Left,  rect.Bottom)
			 };
            matrix.TransformPoints(vertices);

            float x1 = float.MaxValue,
                  x2 = float.MinValue,
                  y1 = float.MaxValue,
                  y2 = float.MinValue;
            foreach (PointF p in vertices)
            {
                if (p.X < x1) x1 = p.X;
                if (p.X > x2) x2 = p.X;
                if (p.Y < y1) y1 = p.Y;
                if (p.Y > y2) y2 = p.Y;
            }

            return new RectangleF(x1, y1, x2 - x1, y2 - y1);
        }
        #endregion
    }
}
