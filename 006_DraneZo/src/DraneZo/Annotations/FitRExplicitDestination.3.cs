using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines a fit rect explicit destination
    /// </summary>
    public sealed class FitRExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left.
        /// </summary>
        /// <value>The left.</value>
        public Double Left
        {
            get
            {
                // Indices 2 to 5 hold left, bottom, right and top in that order, as in [page /FitR
                // left bottom right top].
                return GetNumber(2);
            }
        }

        /// <summary>
        /// Gets the bottom.
        /// </summary>
        /// <value>The bottom.</value>
        public Double Bottom
        {
            get
            {
                return GetNumber(3);
            }
        }

        /// <summary>
        /// Gets the right.
        /// </summary>
        /// <value>The right.</value>
        public Double Right
        {
            get
            {
                return GetNumber(4);
            }
        }

        /// <summary>
        /// Gets the top.
        /// </summary>
        /// <value>The top.</value>
        public Double Top
        {
            get
            {
                return GetNumber(5);
            }
        }

        /// <summary>
        /// Returns a string that represents the current destination
        /// </summary>
        /// <returns>A string that represents the current destination.</returns>
        public override string ToString()
        {
            // Arguments follow the stored order of left, bottom, right, top. InvariantCulture
            // keeps '.' as the decimal mark.
            return string.Format(this.InvariantCulture, ResourceStrings.ezih(937217199), new object[] {PageNumber, Left, Bottom, Right, Top});
        }
    }
}
