/*
 * Holds the replacement font chosen for a substitution; the base character mapping returns each
 * character unchanged, and subclasses may override it.
 */
using DraneZo;

namespace DraneZo.Text
{
    public class FontSubstitution
    { 
        private FontMatch replacement;

        internal FontMatch GetReplacement()
        {
            return this.replacement;
        }

        internal void SetReplacement(FontMatch fdFont)
        {
            this.replacement = fdFont;
        }

        internal virtual char MapCharacter(char character)
        {
            return character;
        }
    }
}
