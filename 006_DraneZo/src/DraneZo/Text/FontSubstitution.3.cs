namespace DraneZo.Text
{
    using DraneZo;
    using DraneZo.Text;

    /// <summary>
    /// Represents regular expression and associated with it substitute font name and font source.
    /// </summary>
    public class FontSubstitution
    {
        private FontProgram program;

        internal FontProgram GetProgram()
        {
            return this.program;
        }

        internal void SetProgram(FontProgram value)
        {
            this.program = value;
        }

        /// <summary>
        /// The base mapping returns c unchanged; subclasses may override it.
        /// </summary>
        internal virtual char MapCharacter(char c)
        {
            return c;
        }
    }
}
