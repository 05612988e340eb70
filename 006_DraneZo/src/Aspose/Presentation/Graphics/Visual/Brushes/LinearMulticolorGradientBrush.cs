/*
 * Linear gradient brush with several colours. It takes its geometry (rectangle, angle, scalable
 * flag) from LinearGradientBrushBase and adds a ColorBlend of interpolation colours. Every
 * constructor sets that ColorBlend from BrushHelper.CreateDefaultColorBlend, and the setter
 * refuses null.
 */
using System;

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal sealed class LinearMulticolorGradientBrush : LinearGradientBrushBase
    {
        /// <summary>
        /// Assigned in every constructor and replaced only through SetInterpolationColors.
        /// </summary>
        private ColorBlend interpolationColors;

        public LinearMulticolorGradientBrush()
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public LinearMulticolorGradientBrush( Point point1, Point point2 )
            : base( point1, point2 )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public LinearMulticolorGradientBrush( PointF point1, PointF point2 )
            : base( point1, point2 )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        /// <summary>
        /// The integer rectangle is converted to RectangleF for the base, and isAngleScalable is
        /// passed as false, which matches the two-argument RectangleF overload.
        /// </summary>
        public LinearMulticolorGradientBrush( Rectangle rect, float angle )
            : base( (RectangleF) rect, angle, false )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public LinearMulticolorGradientBrush( RectangleF rect, float angle )
            : base( rect, angle, false )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public LinearMulticolorGradientBrush( Rectangle rect, float angle, bool isAngleScalable )
            : base( (RectangleF) rect, angle, isAngleScalable )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public LinearMulticolorGradientBrush( RectangleF rect, float angle, bool isAngleScalable )
            : base( rect, angle, isAngleScalable )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public ColorBlend GetInterpolationColors()
        {
            return interpolationColors;
        }

        /// <summary>
        /// BrushHelper.CheckNotNull runs before assignment, so a rejected value leaves the previous
        /// ColorBlend in place.
        /// </summary>
        public void SetInterpolationColors( ColorBlend value )
        {
            BrushHelper.CheckNotNull( value, Strings.Get( -257774815 ) );
            interpolationColors = value;
        }
    }
}
