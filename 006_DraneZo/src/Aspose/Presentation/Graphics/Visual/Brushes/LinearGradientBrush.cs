/*
 * Two-colour linear gradient brush. It keeps a start colour, an end colour and a Blend, and leaves
 * the geometry (rectangle and angle) to LinearGradientBrushBase. Every constructor assigns a
 * default Blend from BrushHelper.CreateDefaultBlend. The point constructors make the base derive
 * the rectangle and angle from the two points. The rectangle constructors pass an explicit angle
 * and scalable flag to the base, which validates the rectangle.
 */
using System;

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal sealed class LinearGradientBrush : LinearGradientBrushBase
    {
        private Color startColor;
        private Color endColor;
        private Blend blend;

        /// <summary>
        /// The base's parameterless constructor supplies a 45-degree angle and the unit rectangle
        /// (0,0,1,1). Here the colours default to black at the start and white at the end.
        /// </summary>
        public LinearGradientBrush()
        {
            startColor = Color.GetBlack();
            endColor = Color.GetWhite();
            blend = BrushHelper.CreateDefaultBlend();
        }

        public LinearGradientBrush( Point point1, Point point2, Color color1, Color color2 )
            : base( point1, point2 )
        {
            startColor = color1;
            endColor = color2;
            blend = BrushHelper.CreateDefaultBlend();
        }

        public LinearGradientBrush( PointF point1, PointF point2, Color color1, Color color2 )
            : base( point1, point2 )
        {
            startColor = color1;
            endColor = color2;
            blend = BrushHelper.CreateDefaultBlend();
        }

        /// <summary>
        /// Chains into the five-argument overload with isAngleScalable set to false.
        /// </summary>
        public LinearGradientBrush( Rectangle rect, Color color1, Color color2, float angle )
            : this( rect, color1, color2, angle, false )
        {
        }

        public LinearGradientBrush( RectangleF rect, Color color1, Color color2, float angle )
            : this( rect, color1, color2, angle, false )
        {
        }

        /// <summary>
        /// Converts the integer rectangle to RectangleF and delegates, so the integer and float
        /// rectangle overloads share one path and the same validation.
        /// </summary>
        public LinearGradientBrush( Rectangle rect, Color color1, Color color2, float angle, bool isAngleScalable )
            : this( (RectangleF) rect, color1, color2, angle, isAngleScalable )
        {
        }

        public LinearGradientBrush( RectangleF rect, Color color1, Color color2, float angle, bool isAngleScalable )
            : base( rect, angle, isAngleScalable )
        {
            startColor = color1;
            endColor = color2;
            blend = BrushHelper.CreateDefaultBlend();
        }

        public Color GetStartColor()
        {
            return startColor;
        }

        public void SetStartColor( Color value )
        {
            startColor = value;
        }

        public Color GetEndColor()
        {
            return endColor;
        }

        public void SetEndColor( Color value )
        {
            endColor = value;
        }

        public Blend GetBlend()
        {
            return blend;
        }

        /// <summary>
        /// A null value is rejected through BrushHelper.CheckNotNull before the field is replaced.
        /// The current blend therefore stays in place whenever the check throws.
        /// </summary>
        public void SetBlend( Blend value )
        {
            BrushHelper.CheckNotNull( value, Strings.Get( -257774815 ) );
            blend = value;
        }
    }
}
