/*
 * Presents a drawing shape's alternative text, position, size, rotation, wrapping, fill and stroke
 * as a comparable style. The style holds no values of its own: each property reads and writes the
 * shape given to the constructor. Two styles are equal when all eleven layout and appearance
 * values match, with alternative text left out of the check.
 */
using ZenbeMex.Drawing;
using System.Drawing;
using Color = System.Drawing.Color;

namespace GalnoRas.Comparison.Words.Styles
{
    internal class ComparisonShapeStyle : ComparisonStyleBase
    {

        /// <summary>
        /// Because every property goes through this shape, a change made through the style lands on
        /// the shape itself, and a change made to the shape elsewhere shows here.
        /// </summary>
        private readonly Shape _shape;
        internal ComparisonShapeStyle(Shape shape)
        {
            this._shape = shape;
        }

        public string AlternativeText
        {
            get { return _shape.AlternativeText; }
            set { _shape.AlternativeText = value; }
        }

        public double Top
        {
            get { return _shape.Top; }
            set { _shape.Top = value; }
        }

        public double Left
        {
            get { return _shape.Left; }
            set { _shape.Left = value; }
        }

        public Color FillColor
        {
            get { return _shape.FillColor; }
            set { _shape.FillColor = value; }
        }

        public Color StrokeColor
        {
            get { return _shape.StrokeColor; }
            set { _shape.StrokeColor = value; }
        }

        public bool Filled
        {
            get { return _shape.Filled; }
            set { _shape.Filled = value; }
        }

        public bool Stroked
        {
            get { return _shape.Stroked; }
            set { _shape.Stroked = value; }
        }

        public double StrokeWeight
        {
            get { return _shape.StrokeWeight; }
            set { _shape.StrokeWeight = value; }
        }

        public double Width
        {
            get { return _shape.Width; }
            set { _shape.Width = value; }
        }

        public double Height
        {
            get { return _shape.Height; }
            set { _shape.Height = value; }
        }

        public double Rotation
        {
            get { return _shape.Rotation; }
            set { _shape.Rotation = value; }
        }

        public WrapType WrapType
        {
            get { return _shape.WrapType; }
            set { _shape.WrapType = value; }
        }

        /// <summary>
        /// Determines whether shape style is equal to the current style.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as-cast yields null for null or for any other type, and the typed overload then
            // returns false.
            return Equals(obj as ComparisonShapeStyle);
        }

        /// <summary>
        /// Determines whether a shape style is equal to the current style.
        /// </summary>
        public bool Equals(ComparisonShapeStyle shapeStyle)
        {
            if (shapeStyle == null) return false;
            // The same instance returns true before any shape property is read.
            if (ReferenceEquals(this, shapeStyle)) return true;
            // Each pair goes through the static object.Equals, so doubles must match exactly (10.0
            // and 10.0000001 differ). Colors compare by value and by name, so Color.Red differs
            // from Color.FromArgb(255, 0, 0).
            return Equals(Top, shapeStyle.Top)
                   && Equals(Left, shapeStyle.Left)
                   && Equals(FillColor, shapeStyle.FillColor)
                   && Equals(StrokeColor, shapeStyle.StrokeColor)
                   && Equals(Filled, shapeStyle.Filled)
                   && Equals(Stroked, shapeStyle.Stroked)
                   && Equals(StrokeWeight, shapeStyle.StrokeWeight)
                   && Equals(Width, shapeStyle.Width)
                   && Equals(Height, shapeStyle.Height)
                   && Equals(Rotation, shapeStyle.Rotation)
                   && Equals(WrapType, shapeStyle.WrapType);
        }
    }
}
