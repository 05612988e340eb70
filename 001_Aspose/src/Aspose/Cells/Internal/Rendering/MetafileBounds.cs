using System;
using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
    // Maintains the bounds of an image as it is renderer
    internal class MetafileBounds
    {
        private readonly MetafileContext mContext;
        private float mLeft = float.MaxValue;
        private float mTop = float.MaxValue;
        private float mRight = float.MinValue;
        private float mBottom = float.MinValue;

        // Initializes a new instance of the MetafileBounds class
        internal MetafileBounds(MetafileContext context)
        {
            mContext = context;
        }

        // Registers a point for the purpose of bounds calculation
        internal void RegisterPoint(PointF point, float scope)
        {
            var pts = new PointF[] { point };
            mContext.DC.Transform.TransformPoints(pts);
            point = pts[0];

            UpdateBounds(point, scope);
        }
        
        // Registers an array of points for the purpose of bounds calculation
        internal void RegisterPointArray(PointF[] points, float scope)
        {
            mContext.DC.Transform.TransformPoints(points);

            for (int i = 0; i < points.Length; i++)
                UpdateBounds(points[i], scope);
        }

        // Registers an array of points for the purpose of bounds calculation
        internal void RegisterPointArray2(PointF[][] points, float scope)
        {
            for (int i = 0; i < points.Length; i++)
                RegisterPointArray(points[i], scope);
        }

        // Registers an array of points for the purpose of bounds calculation
        internal void RegisterPointArrayNoTransform(PointF[] points, float scope)
        {
            for (int i = 0; i < points.Length; i++)
                UpdateBounds(points[i], scope);
        }

        // Updates the internal bounds based on the specified point
        private void UpdateBounds(PointF point, float scope)
        {
            mLeft = Math.Min(mLeft, point.X - scope);
            mTop = Math.Min(mTop, point.Y - scope);
            mRight = Math.Max(mRight, point.X + scope);
            mBottom = Math.Max(mBottom, point.Y + scope);
        }

        // Gets the rectangle that represents the calculate bounds of the image
        internal RectangleF Value
        {
            get { return RectangleF.FromLTRB(mLeft, mTop, mRight, mBottom); }
        }
    }
}
