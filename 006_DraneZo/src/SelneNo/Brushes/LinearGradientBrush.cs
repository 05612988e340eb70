/*
 * Two-color linear gradient: adds a start color, an end color and a Blend to the geometry its base
 * computes from two points or from a rectangle and angle. Every constructor creates a fresh
 * default Blend, whose arrays hold one element each. The parameterless constructor defaults to
 * black fading to white. The rectangle overloads all funnel into the RectangleF constructor, so
 * the rectangle is validated in one place.
 */
using System;
using System.Drawing;

namespace SelneNo.Brushes
{
    [Serializable]
    internal sealed class LinearGradientBrush : LinearGradientBrushBase
    {
        #region Fields
        private Color startColor;
        private Color endColor;
        private Blend blend;
        #endregion
        #region Constructors
        public LinearGradientBrush()
        {
            startColor = Color.Black;
            endColor = Color.White;
            blend = new Blend();
        }

        public LinearGradientBrush(Point point1, Point point2, Color color1, Color color2) : base (point1, point2)
        {
            startColor = color1;
            endColor = color2;
            blend = new Blend();
        }

        public LinearGradientBrush(PointF point1, PointF point2, Color color1, Color color2) : base(point1, point2)
        {
            startColor = color1;
            endColor = color2;
            blend = new Blend();
        }

        /// <summary>
        /// Forwards with isAngleScaleable false; the overload it reaches then converts the
        /// Rectangle to a RectangleF.
        /// </summary>
        public LinearGradientBrush(Rectangle rect, Color color1, Color color2, float angle) : this(rect, color1, color2, angle, false)
        {
        }


        public LinearGradientBrush(RectangleF rect, Color color1, Color color2, float angle) : this(rect, color1, color2, angle, false)
        {
        }

        public LinearGradientBrush(Rectangle rect, Color color1, Color color2, float angle, bool isAngleScaleable) : this((RectangleF)rect, color1, color2, angle, isAngleScaleable)
        {
        }

        public LinearGradientBrush(RectangleF rect, Color color1, Color color2, float angle,
            bool isAngleScaleable) : base(rect, angle, isAngleScaleable)
        {
            startColor = color1;
            endColor = color2;
            blend = new Blend();
        }

        #endregion

        #region Methods_Public
        public Color GetStartColor()
        {
            return this.startColor;
        }

        public void SetStartColor(Color value)
        {
            this.startColor = value;
        }

        public Color GetEndColor()
        {
            return this.endColor;
        }

        public void SetEndColor(Color value)
        {
            this.endColor = value;
        }

        public Blend GetBlend()
        {
            return this.blend;
        }

        /// <summary>
        /// The Blend is kept by reference, so changes the caller later makes to it affect this
        /// brush.
        /// </summary>
        public void SetBlend(Blend value)
        {
            CheckDispose(value);
            this.blend = value;
        }
        #endregion
    }
}
