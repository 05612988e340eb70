namespace DraneZo.Text
{
    /// <summary>
    /// Provides base implementation of the <see cref="T:DraneZo.Text.FontSubstitution">FontSubstitution</see> class.
    /// </summary>
    public class CustomFontSubstitutionBase : FontSubstitution
    {
        /// <summary>
        /// Keeps specification to determine when font should be substituted by the other.
        /// </summary>
        public sealed class OriginalFontSpecification
        {
            /// <summary>
            /// Assigned only by the constructor, stored as passed, null included.
            /// </summary>
            private string fontName;
            private bool italic;
            private bool bold;

            /// <summary>
            /// Internal, so only this assembly creates specifications; italic precedes bold here,
            /// so swapping the arguments compiles but mismatches styles.
            /// </summary>
            internal OriginalFontSpecification(string originalFontName, bool italic, bool bold)
            {
                fontName = originalFontName;
                this.bold = bold;
                this.italic = italic;
            }
        }
    }
}
