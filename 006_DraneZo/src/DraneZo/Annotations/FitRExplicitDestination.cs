/*
 * Exposes a fit-rectangle destination's four coordinates, each read by position through GetNumber.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit rectangle display.
    /// </summary>
    public sealed class FitRExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Positions 2 to 5 follow PDF's FitR order: left, bottom, right, top.
        /// </summary>
        public double Left 
            => GetNumber(2);

        public double Bottom 
            => GetNumber(3);

        public double Right 
            => GetNumber(4);

        public double Top
            => GetNumber(5);
    }
}
