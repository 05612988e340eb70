namespace DraneZo.Text
{
    /// <summary>
    /// Represents a font, that is used instead of another one (when the original 
    /// one is not found when opening the documents).
    /// </summary>
    public class FontSubstitution
    {
        private FontDescriptor fontProgram;

        internal FontDescriptor GetFontProgram()
        {
            return fontProgram;
        }

        internal void SetFontProgram(FontDescriptor value)
        {
            fontProgram = value;
        }

        /// <summary>
        /// By default every character is kept as is; an override can map characters for the
        /// substitute font.
        /// </summary>
        internal virtual char MapCharacter(char value)
        {
            return value;
        }
    }
}
