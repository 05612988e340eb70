using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit rectangle explicit destination
    /// </summary>
    public sealed class FitRExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left position of the destination relative to the window.
        /// </summary>
        public double Left
        {
            // Positions 2 to 5 hold Left, Bottom, Right and Top, in that order.
            get { return GetNumber(2); }
        }
        /// <summary>
        /// Gets the bottom position of the destination relative to the window.
        /// </summary>
        public double Bottom
        {
            get { return GetNumber(3); }
        }
        /// <summary>
        /// Gets the right position of the destination relative to the window.
        /// </summary>
        public double Right
        {
            get { return GetNumber(4); }
        }
        /// <summary>
        /// Gets the top position of the destination relative to the window.
        /// </summary>
        public double Top
        {
            get { return GetNumber(5); }
        }
        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the PDF code of <see cref="DraneZo.Annotations.FitRExplicitDestination">FitRExplicitDestination</see> Action. 
        /// </summary>
        public override string ToString()
        {
            // The arguments follow the same order as the positions they are read from, so the
            // format string must expect them in that order.
            return String.Format(Culture, StringLookup.Get(392080255), PageNumber, Left, Bottom, Right, Top);
        }
    }
}
