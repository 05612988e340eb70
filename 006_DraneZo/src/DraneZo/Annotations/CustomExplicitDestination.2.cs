/*
 * Renders a custom explicit destination as text by inserting its page number into a looked-up
 * format string, using the invariant culture.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents custom explicit destination.
    /// </summary>
    public sealed class CustomExplicitDestination : ExplicitDestination
    {
        public override string ToString()
        {
            return string.Format(invariantCulture, StringTable5.Lookup(-844186305), new object[] {PageNumber});
        }
    }
}
