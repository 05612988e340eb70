/*
 * Path gradient brush with several colours. It adds a ColorBlend of interpolation colours to the
 * path and wrap-mode handling that PathGradientBrushBase provides. Every constructor sets the
 * default ColorBlend.
 */
using System;

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal sealed class PathMulticolorGradientBrush : PathGradientBrushBase
    {
        /// <summary>
        /// Replaced only through SetInterpolationColors, which refuses null.
        /// </summary>
        private ColorBlend interpolationColors;

        public PathMulticolorGradientBrush( PointF[] points )
            : base( points )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public PathMulticolorGradientBrush( PointF[] points, WrapMode wrapMode )
            : base( points, wrapMode )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public PathMulticolorGradientBrush( Point[] points )
            : base( points )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public PathMulticolorGradientBrush( Point[] points, WrapMode wrapMode )
            : base( points, wrapMode )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        /// <summary>
        /// The path overload differs from the others only in what it hands to the base. The
        /// ColorBlend default is the same.
        /// </summary>
        public PathMulticolorGradientBrush( GraphicsPath path )
            : base( path )
        {
            interpolationColors = BrushHelper.CreateDefaultColorBlend();
        }

        public ColorBlend GetInterpolationColors()
        {
            return interpolationColors;
        }

        public void SetInterpolationColors( ColorBlend value )
        {
            BrushHelper.CheckNotNull( value, Strings.Get( -257774815 ) );
            interpolationColors = value;
        }
    }
}
