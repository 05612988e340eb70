using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Single point positioning representation.
    /// </summary>
    public sealed class Position
    {
        private double xIndent;
        private double yIndent;

        /// <summary>
        /// Initializes new instance of Position with the specified X and Y coordinates.
        /// </summary>
        /// <param name="xIndent">The horizontal offset.</param>
        /// <param name="yIndent">The vertical offset.</param>
        public Position(double xIndent, double yIndent)
        {
            this.xIndent = xIndent;
            this.yIndent = yIndent;
        }

        /// <summary>
        /// Gets or sets the x coordinate of the upper-left corner.
        /// </summary>
        public double XIndent
        {
            get => xIndent;
            set => xIndent = value;
        }

        /// <summary>
        /// Gets or sets the y coordinate of the upper-left corner.
        /// </summary>
        public double YIndent
        {
            get => yIndent;
            set => yIndent = value;
        }

        public override string ToString()
        {
            // string.Format without a provider uses the current culture, so the decimal separator
            // varies.
            return string.Format("X = {0} Y = {1}", xIndent, yIndent);
        }

        public override bool Equals(object obj)
        {
            Position p = obj as Position;
            // For null or a non-Position argument, the fallback is reference equality with a
            // different object, so the result is always false.
            if (p == null)
                return base.Equals(obj);

            // Coordinates within 0.0001 of each other count as equal, so 1.00001 and 1.00009
            // match.
            return Math.Abs(p.XIndent - this.XIndent) < 0.0001
                && Math.Abs(p.YIndent - this.YIndent) < 0.0001;
        }
    }
}
