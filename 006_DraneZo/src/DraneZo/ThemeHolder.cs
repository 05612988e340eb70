/*
 * Wraps a color scheme in a Pair6 built with the fixed arguments 5 and 11 and hands the scheme
 * back unchanged.
 */
namespace DraneZo
{
    internal sealed class ThemeHolder : Pair6
    {
        private ColorScheme colorScheme;

        public ThemeHolder(ColorScheme scheme)
            : base(5, 11)
        {
            colorScheme = scheme;
        }

        public ColorScheme GetColorScheme()
        {
            return colorScheme;
        }
    }
}
