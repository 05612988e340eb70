namespace DraneZo.Text
{
    /// <summary>
    /// Along with the aspose built-in font substitution mechanism (see <see cref="FontSubstitution"/> class),
    /// the library allows to use custom font subsitution mechanism.
    /// </summary>
    public class CustomFontSubstitutionBase : FontSubstitution
    {
        /// <summary>
        /// Overridable method, invoked by Aspose code when font substitution process takes
        /// place. If you return <value>false</value> the default mechanism built into aspose
        /// will be used to substitute font.
        /// If the method returns <value>true</value> the system treats font substitution as
        /// successful.
        /// </summary>
        /// <param name="originalFontSpecification">The original font specification.</param>
        /// <param name="substitutionFont">If the method returns <value>true</value> set this
        /// variable to reference the provided substitution font.
        /// </param>
        /// <returns><value>true</value> if the custom mechanism of font substitution found the
        /// font to be used.</returns>
        public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification,
            out Font substitutionFont)
        {
            // The default finds nothing: it sets the out font to null and returns false, so the
            // built-in substitution runs. An override must assign substitutionFont on every path,
            // as C# requires for an out parameter.
            substitutionFont = null;
            return false;
        }

        /// <summary>
        /// A class wraps original (or so-called "abstract") font specification.
        /// </summary>
        public sealed class OriginalFontSpecification
        {
            /// <summary>
            /// Carries the requested font name, whether it is embedded and whether substitution is
            /// unavoidable to TrySubstitute. All values are fixed when the instance is created.
            /// </summary>
            internal OriginalFontSpecification(string originalFontName, bool isEmbedded, bool isSubstitutionUnavoidable)
            {
                OriginalFontName = originalFontName;
                IsEmbedded = isEmbedded;
                IsSubstitutionUnavoidable = isSubstitutionUnavoidable;
            }

            /// <summary>
            /// Gets original font name.
            /// </summary>
            public string OriginalFontName { get; }
            /// <summary>
            /// Gets whether the original font is embedded.
            /// </summary>
            public bool IsEmbedded { get; }
            /// <summary>
            /// Gets a flag that indicates that the substitution here is unavoidable.
            /// </summary>
            public bool IsSubstitutionUnavoidable { get; }
        }
    }
}
