/*
 * Geometry shared by the linear gradient brushes. It stores the gradient rectangle, an angle in
 * degrees, an angle-scaling flag and a gamma-correction flag, and it derives from TransformBrush.
 * There are three ways to build it. The point constructors turn two distinct points into a
 * rectangle and pick an angle from the direction between them. The rectangle constructor and
 * SetRectangle both pass through ApplyRectangle, which rejects a zero width or height. Neither the
 * angle nor the two flags are validated or normalised.
 */
using System;

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal abstract class LinearGradientBrushBase : TransformBrush
    {
        /// <summary>
        /// Only ApplyRectangle and the point constructors write this field.
        /// </summary>
        private RectangleF gradientRectangle;
        private float angle;
        private bool isAngleScalable;
        private bool gammaCorrection;

        /// <summary>
        /// Defaults to the unit rectangle at 45 degrees. The two flags stay false.
        /// </summary>
        protected LinearGradientBrushBase()
        {
            angle = 45f;
            gradientRectangle = new RectangleF( 0f, 0f, 1f, 1f );
        }

        protected LinearGradientBrushBase( Point point1, Point point2 )
        {
            // Two identical points give no direction, so this throws ArgumentException.
            if( point1.GetX() == point2.GetX() && point1.GetY() == point2.GetY() )
                throw new ArgumentException( Strings.Get( -257228361 ) );
            var rectangle = Rectangle.FromPoints( point1, point2 );
            gradientRectangle = (RectangleF) rectangle;
            // For a horizontal line the zero-height rectangle becomes a square whose side is the
            // line length, centred vertically on the line. For example, if FromPoints yields left
            // 0, top 10, width 20 and height 0, the result is (0, 0, 20, 20). The angle is 0 when
            // point1 is left of point2 and 180 otherwise.
            if( gradientRectangle.GetHeight() == 0f )
            {
                float width = gradientRectangle.GetWidth();
                gradientRectangle = new RectangleF( gradientRectangle.GetLeft(), gradientRectangle.GetTop() - width / 2f, width, width );
                angle = point1.GetX() < point2.GetX() ? 0f : 180f;
            }
            else if( gradientRectangle.GetWidth() == 0f )
            {
                float height = gradientRectangle.GetHeight();
                gradientRectangle = new RectangleF( gradientRectangle.GetLeft() - height / 2f, gradientRectangle.GetTop(), height, height );
                angle = point1.GetY() < point2.GetY() ? 90f : 270f;
            }
            else
                angle = CalculateAngle( rectangle, point1 );
        }

        /// <summary>
        /// Float version of the point constructor. It follows the same three cases and exceptions,
        /// but works on RectangleF throughout.
        /// </summary>
        protected LinearGradientBrushBase( PointF point1, PointF point2 )
        {
            if( point1.GetX() == point2.GetX() && point1.GetY() == point2.GetY() )
                throw new ArgumentException( Strings.Get( -257228361 ) );
            gradientRectangle = RectangleF.FromPoints( point1, point2 );
            if( gradientRectangle.GetHeight() == 0f )
            {
                float width = gradientRectangle.GetWidth();
                gradientRectangle = new RectangleF( gradientRectangle.GetLeft(), gradientRectangle.GetTop() - width / 2f, width, width );
                angle = point1.GetX() < point2.GetX() ? 0f : 180f;
            }
            else if( gradientRectangle.GetWidth() == 0f )
            {
                float height = gradientRectangle.GetHeight();
                gradientRectangle = new RectangleF( gradientRectangle.GetLeft() - height / 2f, gradientRectangle.GetTop(), height, height );
                angle = point1.GetY() < point2.GetY() ? 90f : 270f;
            }
            else
                angle = CalculateAngle( gradientRectangle, point1 );
        }

        /// <summary>
        /// ApplyRectangle runs first, so an invalid rectangle throws before the angle or the flag
        /// is stored.
        /// </summary>
        protected LinearGradientBrushBase( RectangleF rect, float angle, bool isAngleScalable )
        {
            ApplyRectangle( rect );
            this.angle = angle;
            this.isAngleScalable = isAngleScalable;
        }

        public RectangleF GetRectangle()
        {
            return gradientRectangle;
        }

        public void SetRectangle( RectangleF value )
        {
            ApplyRectangle( value );
        }

        public float GetAngle()
        {
            return angle;
        }

        public void SetAngle( float value )
        {
            angle = value;
        }

        public bool GetIsAngleScalable()
        {
            return isAngleScalable;
        }

        public void SetIsAngleScalable( bool value )
        {
            isAngleScalable = value;
        }

        public bool GetGammaCorrection()
        {
            return gammaCorrection;
        }

        public void SetGammaCorrection( bool value )
        {
            gammaCorrection = value;
        }

        /// <summary>
        /// Picks a diagonal angle from the corner of the rectangle that the point occupies.
        /// Top-left gives 45, bottom-left gives 315, top-right gives 135, and anything else gives
        /// 225. Exact float equality is used, so the point must lie precisely on the rectangle's
        /// left or top edge to be matched.
        /// </summary>
        private static float CalculateAngle( RectangleF rectangle, PointF point )
        {
            float result;
            if( point.GetX() == rectangle.GetLeft() )
            {
                if( point.GetY() == rectangle.GetTop() )
                    result = 45f;
                else
                    result = 315f;
            }
            else if( point.GetY() == rectangle.GetTop() )
                result = 135f;
            else
                result = 225f;
            return result;
        }

        /// <summary>
        /// Same corner-to-angle mapping as the RectangleF overload, applied to integer coordinates.
        /// </summary>
        private static float CalculateAngle( Rectangle rectangle, Point point )
        {
            float result;
            if( point.GetX() == rectangle.GetLeft() )
            {
                if( point.GetY() == rectangle.GetTop() )
                    result = 45f;
                else
                    result = 315f;
            }
            else if( point.GetY() == rectangle.GetTop() )
                result = 135f;
            else
                result = 225f;
            return result;
        }

        /// <summary>
        /// Only a width or height of exactly zero throws, each with its own message. Negative sizes
        /// are accepted as given.
        /// </summary>
        private void ApplyRectangle( RectangleF value )
        {
            if( value.GetWidth() == 0f )
                throw new ArgumentException( Strings.Get( -257225144 ) );
            if( value.GetHeight() == 0f )
                throw new ArgumentException( Strings.Get( -257225117 ) );
            gradientRectangle = value;
        }
    }
}
