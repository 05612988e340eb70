/*
 * Multicolor path gradient: adds one ColorBlend of interpolation colors to the point geometry of
 * its base. The point constructors validate and copy the points in the base, then create a fresh
 * default ColorBlend. The ColorBlend is stored and returned by reference, so later edits to it
 * change this brush.
 */
using System;
using System.Drawing;
using SelneNo.AsposeIgnore;

namespace SelneNo.Brushes
{
    [Serializable]
    internal sealed class PathMulticolorGradientBrush : PathGradientBrushBase
    {
        #region Fields
        private ColorBlend interpolationColors;
        #endregion

        #region Constructors
        public PathMulticolorGradientBrush(PointF[] points) : base(points)
        {
            interpolationColors = new ColorBlend();
        }

        public PathMulticolorGradientBrush(PointF[] points, WrapMode wrapMode) : base(points, wrapMode)
        {
            interpolationColors = new ColorBlend();
        }

        public PathMulticolorGradientBrush(Point[] points) : base(points)
        {
            interpolationColors = new ColorBlend();
        }

        public PathMulticolorGradientBrush(Point[] points, WrapMode wrapMode) : base(points, wrapMode)
        {
            interpolationColors = new ColorBlend();
        }
        [OutlinedMethod]
        public PathMulticolorGradientBrush(GraphicsPath path) : base(path)
        {
            interpolationColors = new ColorBlend();
        }
        #endregion
        #region Methods_Public
        public ColorBlend GetInterpolationColors()
        {
            return this.interpolationColors;
        }

        /// <summary>
        /// Replaces the whole ColorBlend with the given instance; no copy is made.
        /// </summary>
        public void SetInterpolationColors(ColorBlend value)
        {
            CheckDispose(value);
            this.interpolationColors = value;
        }
        #endregion
    }
}
