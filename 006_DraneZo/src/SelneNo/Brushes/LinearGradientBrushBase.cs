/*
 * Holds the geometry of a linear gradient: a bounding rectangle, an angle, and flags for angle
 * scaling and gamma correction. The point constructors derive both the rectangle and the angle
 * from two points, picking one of four diagonal angles from the corner where the first point
 * lands. The rectangle constructors take the angle as given and store the rectangle only after
 * CheckRectangle accepts it. SetRectangle relies on that same helper, which both validates and
 * assigns.
 */
using System;
using System.Drawing;
using SelneNo.AsposeIgnore;

namespace SelneNo.Brushes
{
    [Serializable]
    internal abstract class LinearGradientBrushBase : TransformBrush
    {
        #region Fields
        private RectangleF gradientRectangle;
        private float angle;
        private bool isAngleScalable;
        private bool gammaCorrection;
        #endregion
        #region Constructors
        /// <summary>
        /// Defaults to a unit rectangle at the origin and a 45 degree angle; both flags start
        /// false.
        /// </summary>
        protected LinearGradientBrushBase()
        {
            this.angle = 45f;
            this.gradientRectangle = new RectangleF(0, 0, 1, 1);
        }

        protected LinearGradientBrushBase(Point point1, Point point2)
        {
            // Only identical points are rejected. Two points on one horizontal or vertical line
            // pass and give a rectangle of zero height or width, which CheckRectangle would refuse
            // but this constructor never calls.
            if (point1.X == point2.X && point1.Y == point2.Y)
            {
                throw new ArgumentException("Start point and end point must not be the same.");
            }

            // The rectangle is built from the smaller and larger coordinates, so its width and
            // height are never negative and point1 keeps its corner. For example, (10,10) to (0,0)
            // gives width 10 with point1 at the bottom-right corner.
            Rectangle rec = Rectangle.FromLTRB(Math.Min(point1.X, point2.X), Math.Min(point1.Y, point2.Y), Math.Max(point1.X, point2.X), Math.Max(point1.Y, point2.Y));
            this.gradientRectangle = rec;
            this.angle = GetAngleFromPointAndRect(rec, point1);
        }

        protected LinearGradientBrushBase(PointF point1, PointF point2)
        {
            if (point1.X == point2.X && point1.Y == point2.Y)
            {
                throw new ArgumentException("Start point and end point must not be the same.");
            }

            this.gradientRectangle = RectangleF.FromLTRB(Math.Min(point1.X, point2.X), Math.Min(point1.Y, point2.Y), Math.Max(point1.X, point2.X), Math.Max(point1.Y, point2.Y));
            this.angle = GetAngleFromPointAndRect(this.gradientRectangle, point1);
        }

        protected LinearGradientBrushBase(Rectangle rect, float angle, bool isAngleScaleable) : this((RectangleF)rect, angle, isAngleScaleable)
        {
        }

        /// <summary>
        /// The rectangle is not assigned here directly; CheckRectangle stores it once its width and
        /// height pass.
        /// </summary>
        protected LinearGradientBrushBase(RectangleF rect, float angle, bool isAngleScaleable)
        {
            CheckRectangle(rect);
            this.angle = angle;
            this.isAngleScalable = isAngleScaleable;
        }
        #endregion
        #region Methods_Public

        public RectangleF GetRectangle()
        {
            return this.gradientRectangle;
        }

        /// <summary>
        /// A rejected value throws inside CheckRectangle before assignment, leaving the previous
        /// rectangle in place.
        /// </summary>
        public void SetRectangle(RectangleF value)
        {
            this.CheckRectangle(value);
        }

        public float GetAngle()
        {
            return this.angle;
        }

        public void SetAngle(float value)
        {
            this.angle = value;
        }

        public bool GetIsAngleScalable()
        {
            return this.isAngleScalable;
        }

        public void SetIsAngleScalable(bool value)
        {
            this.isAngleScalable = value;
        }

        public bool GetGammaCorrection()
        {
            return this.gammaCorrection;
        }

        public void SetGammaCorrection(bool value)
        {
            this.gammaCorrection = value;
        }

        /// <summary>
        /// Maps the corner holding the point to an angle: top-left gives 45, bottom-left 315,
        /// top-right 135 and bottom-right 225. For example, from (0,10) to (10,0) the rectangle
        /// spans 0,0 to 10,10, and point1 lies on the left edge but not the top, so the angle is
        /// 315.
        /// </summary>
        private static float GetAngleFromPointAndRect(RectangleF rect, PointF point)
        {
            float angle;
            if (point.X == rect.Left)
            {
                if (point.Y == rect.Top)
                {
                    angle = 45;
                }
                else
                {
                    angle = 315;
                }
            }
            else if (point.Y == rect.Top)
            {
                angle = 135;
            }
            else
            {
                angle = 225;
            }

            return angle;
        }

        /// <summary>
        /// Same mapping for integer geometry; the Point constructor reaches this overload because
        /// it passes a Rectangle and a Point.
        /// </summary>
        private static float GetAngleFromPointAndRect(Rectangle rect, Point point)
        {
            float angle;
            if (point.X == rect.Left)
            {
                if (point.Y == rect.Top)
                {
                    angle = 45;
                }
                else
                {
                    angle = 315;
                }
            }
            else if (point.Y == rect.Top)
            {
                angle = 135;
            }
            else
            {
                angle = 225;
            }

            return angle;
        }

        /// <summary>
        /// Only an exact zero is refused, so a negative width or height passes and is stored.
        /// </summary>
        private void CheckRectangle(RectangleF value)
        {
            if (value.Width == 0)
            {
                throw new ArgumentException("Rectangle must have non zero width");
            }

            if (value.Height == 0)
            {
                throw new ArgumentException("Rectangle must have non zero height");
            }
            this.gradientRectangle = value;

        }
        #endregion
    }
}
