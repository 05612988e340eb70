/*
 * Multicolor linear gradient: keeps the base geometry and adds one ColorBlend of interpolation
 * colors in place of start and end colors. Every constructor creates a new default ColorBlend, and
 * the rectangle overloads without a scaling flag pass false. The ColorBlend is returned and stored
 * by reference, so edits made through GetInterpolationColors, or to an instance passed to
 * SetInterpolationColors, act on this brush directly.
 */
using System;
using System.Drawing;

namespace SelneNo.Brushes
{
    [Serializable]
    internal sealed class LinearMulticolorGradientBrush : LinearGradientBrushBase
    {
        private ColorBlend interpolationColors;
        #region Constructors
        public LinearMulticolorGradientBrush()
        {
            interpolationColors = new ColorBlend();
        }

        public LinearMulticolorGradientBrush(Point point1, Point point2) : base(point1, point2)
        {
            interpolationColors = new ColorBlend();
        }

        public LinearMulticolorGradientBrush(PointF point1, PointF point2) : base(point1, point2)
        {
            interpolationColors = new ColorBlend();
        }

        /// <summary>
        /// Passes isAngleScaleable as false; a zero-width or zero-height rectangle throws in the
        /// base.
        /// </summary>
        public LinearMulticolorGradientBrush(Rectangle rect, float angle) : base(rect, angle, false)
        {
            interpolationColors = new ColorBlend();
        }

        public LinearMulticolorGradientBrush(RectangleF rect, float angle) : base(rect, angle, false)
        {
            interpolationColors = new ColorBlend();
        }

        public LinearMulticolorGradientBrush(Rectangle rect, float angle,
            bool isAngleScaleable) : base(rect, angle, isAngleScaleable)
        {
            interpolationColors = new ColorBlend();
        }

        public LinearMulticolorGradientBrush(RectangleF rect, float angle,
            bool isAngleScaleable) : base(rect, angle, isAngleScaleable)
        {
            interpolationColors = new ColorBlend();
        }
        #endregion
        #region Methods_Public

        public ColorBlend GetInterpolationColors()
        {
            return this.interpolationColors;
        }

        public void SetInterpolationColors(ColorBlend value)
        {
            CheckDispose(value);
            this.interpolationColors = value;
        }
        #endregion
    }
}
