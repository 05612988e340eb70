namespace DraneZo.Text
{
    /// <summary>
    /// Represents a font substitution, a font that should replace a missing one.
    /// </summary>
    public class FontSubstitution
    {
        FontFile3 substitutionDescriptor;
        /// <summary>
        /// Returns each character unchanged; subclasses may override this to map characters for the
        /// substitute font.
        /// </summary>
        internal virtual char TransformCharacter(char character)
        {
            return character;
        }

        internal FontFile3 GetSubstitutionDescriptor() => this.substitutionDescriptor;

        internal void SetSubstitutionDescriptor(FontFile3 val)
        {
            this.substitutionDescriptor = val;
        }
    }
}
