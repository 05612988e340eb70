/*
 * Builds an L-shaped band outline as a GraphicsPath. Two thicknesses, adjust1 from the top and
 * adjust2 from the left, come from the shape frame's values or a default and scale with the
 * shorter side. The band's outer edge is cut by the rectangle's diagonal, and Orientation mirrors
 * it into one of four corners. It falls back to a plain rectangle or a full triangle in two edge
 * cases. GetAdjustedVertices is static, reads only its rectangle and Geometry, and returns four
 * points for the unmirrored layout.
 */
namespace Aspose.Cells
{
    using Aspose.Cells.Drawing;
    using System;
    using System.Drawing.Drawing2D;

    internal sealed class ChamferedShape : ShapeBase
    {
        // Methods
        internal ChamferedShape(RenderContext context, float width, float height, ShapeOptions2 options) : base(context, width, height, options)
        {
        }

        /// <summary>
        /// Points are placed from OffsetX and OffsetY plus the rectangle's size, not from the
        /// rectangle's X and Y; only the rectangle fallback uses the rectangle's own position.
        /// </summary>
        internal override GraphicsPath CreateOutline(System.Drawing.RectangleF RectangleF)
        {
            GraphicsPath path = new GraphicsPath();
            System.Drawing.PointF[] points = new System.Drawing.PointF[6];
            float adjust1 = 0f;
            float adjust2 = 0f;
            // adjustSum is only set when the frame has at least two values; otherwise it keeps 0
            // for the comparison below.
            float adjustSum = 0f;
            if (this.Shape.GetFrame() != null)
            {
                if (this.Shape.GetFrame().AdjustValues.Count > 1)
                {
                    // Frame values are in AdjustScale units of the shorter side, so a value equal
                    // to AdjustScale gives the whole shorter side; only the first two values are
                    // read.
                    adjust1 = (Math.Min(RectangleF.Width, RectangleF.Height) * Convert.ToSingle(this.Shape.GetFrame().AdjustValues[0])) / AdjustScale;
                    adjust2 = (Math.Min(RectangleF.Width, RectangleF.Height) * Convert.ToSingle(this.Shape.GetFrame().AdjustValues[1])) / AdjustScale;
                    adjustSum = Convert.ToSingle(this.Shape.GetFrame().AdjustValues[0]) + Convert.ToSingle(this.Shape.GetFrame().AdjustValues[1]);
                }
                else
                {
                    // With fewer than two frame values, both thicknesses use 33333 AdjustScale
                    // units, the same default as when there is no frame.
                    adjust1 = Math.Min(RectangleF.Width, RectangleF.Height) * (33333f / AdjustScale);
                    adjust2 = Math.Min(RectangleF.Width, RectangleF.Height) * (33333f / AdjustScale);
                }
            }
            else
            {
                adjust1 = Math.Min(RectangleF.Width, RectangleF.Height) * (33333f / AdjustScale);
                adjust2 = Math.Min(RectangleF.Width, RectangleF.Height) * (33333f / AdjustScale);
            }
            // Only adjust1 is tested. A zero width or height makes the shorter side 0 and so
            // adjust1 0, so such rectangles return here before cutX and cutY divide by Width and
            // Height.
            if (adjust1 <= 0f)
            {
                path.AddRectangle(RectangleF);
                path.CloseFigure();
                return path;
            }
            // When the two raw frame values add up to exactly AdjustScale, the outline is the
            // right triangle over the top and left edges, with its long side on the diagonal.
            if (adjustSum == AdjustScale)
            {
                points[0] = new System.Drawing.PointF(OffsetX, OffsetY);
                points[1] = new System.Drawing.PointF(RectangleF.Width + OffsetX, OffsetY);
                points[2] = new System.Drawing.PointF(OffsetX, RectangleF.Height + OffsetY);
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
                path.AddLine(points[2], points[0]);
            }
            else
            {
                // cutX and cutY are where the inner edges meet the diagonal from (Width, 0) to (0,
                // Height). Example: Width 200, Height 100 and both thicknesses 20 give cutX = (100
                // − 20) × 200 / 100 = 160 and cutY = (200 − 20) × 100 / 200 = 90.
                float cutX = ((RectangleF.Height - adjust1) * RectangleF.Width) / RectangleF.Height;
                float cutY = ((RectangleF.Width - adjust2) * RectangleF.Height) / RectangleF.Width;
                switch (this.Shape.Orientation)
                {
                    // Band along the top and left edges: down the diagonal to (cutX, adjust1),
                    // across to the inner corner (adjust2, adjust1), down to (adjust2, cutY), then
                    // along the diagonal to the bottom-left corner.
                    case 1:
                        points[0] = new System.Drawing.PointF(OffsetX, OffsetY);
                        points[1] = new System.Drawing.PointF(RectangleF.Width + OffsetX, OffsetY);
                        points[2] = new System.Drawing.PointF(cutX + OffsetX, adjust1 + OffsetY);
                        points[3] = new System.Drawing.PointF(adjust2 + OffsetX, adjust1 + OffsetY);
                        points[4] = new System.Drawing.PointF(adjust2 + OffsetX, cutY + OffsetY);
                        points[5] = new System.Drawing.PointF(OffsetX, RectangleF.Height + OffsetY);
                        break;

                    // Mirrored to the bottom and left edges, with the inner corner at (adjust2,
                    // Height − adjust1) and the cut along the top-left to bottom-right diagonal.
                    case 2:
                        points[0] = new System.Drawing.PointF(OffsetX, OffsetY);
                        points[1] = new System.Drawing.PointF(adjust2 + OffsetX, (RectangleF.Height - cutY) + OffsetY);
                        points[2] = new System.Drawing.PointF(adjust2 + OffsetX, (RectangleF.Height - adjust1) + OffsetY);
                        points[3] = new System.Drawing.PointF(cutX + OffsetX, (RectangleF.Height - adjust1) + OffsetY);
                        points[4] = new System.Drawing.PointF(OffsetX + RectangleF.Width, RectangleF.Height + OffsetY);
                        points[5] = new System.Drawing.PointF(OffsetX, RectangleF.Height + OffsetY);
                        break;

                    // Band along the bottom and right edges, inner corner at (Width − adjust2,
                    // Height − adjust1).
                    case 3:
                        points[0] = new System.Drawing.PointF(OffsetX + RectangleF.Width, OffsetY);
                        points[1] = new System.Drawing.PointF(RectangleF.Width + OffsetX, OffsetY + RectangleF.Height);
                        points[2] = new System.Drawing.PointF(OffsetX, RectangleF.Height + OffsetY);
                        points[3] = new System.Drawing.PointF((RectangleF.Width - cutX) + OffsetX, (RectangleF.Height - adjust1) + OffsetY);
                        points[4] = new System.Drawing.PointF((RectangleF.Width - adjust2) + OffsetX, (RectangleF.Height - adjust1) + OffsetY);
                        points[5] = new System.Drawing.PointF((OffsetX + RectangleF.Width) - adjust2, (RectangleF.Height - cutY) + OffsetY);
                        break;

                    // Band along the top and right edges, inner corner at (Width − adjust2,
                    // adjust1).
                    case 4:
                        points[0] = new System.Drawing.PointF(OffsetX, OffsetY);
                        points[1] = new System.Drawing.PointF(RectangleF.Width + OffsetX, OffsetY);
                        points[2] = new System.Drawing.PointF(RectangleF.Width + OffsetX, RectangleF.Height + OffsetY);
                        points[3] = new System.Drawing.PointF((RectangleF.Width - adjust2) + OffsetX, cutY + OffsetY);
                        points[4] = new System.Drawing.PointF((RectangleF.Width - adjust2) + OffsetX, adjust1 + OffsetY);
                        points[5] = new System.Drawing.PointF((RectangleF.Width - cutX) + OffsetX, adjust1 + OffsetY);
                        break;
                }
                // The points are joined in array order, so each case must list them as one
                // continuous walk around the outline.
                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
                path.AddLine(points[2], points[3]);
                path.AddLine(points[3], points[4]);
                path.AddLine(points[4], points[5]);
                path.AddLine(points[5], points[0]);
                path.CloseFigure();
            }
            return path;
        }

        internal static System.Drawing.PointF[] GetAdjustedVertices(System.Drawing.RectangleF RectangleF, Geometry geometry)
        {
            float left = RectangleF.X;
            float top = RectangleF.Y;
            float right = RectangleF.X + RectangleF.Width;
            float bottom = RectangleF.Y + RectangleF.Height;
            float centerX = left + (RectangleF.Width / 2f);
            float centerY = top + (RectangleF.Height / 2f);
            float width = RectangleF.Width;
            float height = RectangleF.Height;
            // Defaults to a third of the shorter side. Geometry values are fractions of that side,
            // not parts of AdjustScale, and they are read once two values exist.
            float adjust1 = Math.Min(width, height) / 3f;
            float adjust2 = Math.Min(width, height) / 3f;
            if ((geometry != null) && (geometry.ShapeAdjustValues.Count > 1))
            {
                adjust1 = (float)(Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
                adjust2 = (float)(Math.Min(width, height) * geometry.ShapeAdjustValues[1].Value);
            }
            // The first point sits on the top-right to bottom-left diagonal halfway down the top
            // band, and the second halfway across the left band. The last two are the left-edge
            // and top-edge midpoints. Example: rectangle (0, 0, 200, 100) with values 0.2 and 0.2
            // gives thickness 20 and points (180, 10), (10, 95), (0, 50), (100, 0).
            return new System.Drawing.PointF[] { new System.Drawing.PointF(right - (((width / height) * adjust1) / 2f), top + (adjust1 / 2f)), new System.Drawing.PointF(left + (adjust2 / 2f), bottom - (((height / width) * adjust2) / 2f)), new System.Drawing.PointF(left, centerY), new System.Drawing.PointF(centerX, top) };
        }
    }
}
