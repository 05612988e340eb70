/*
 * Declares abstract hooks for text processing: handling Arabic text and finding a substitute font
 * name. The three-argument GetSubstituteFontName passes false for isCheckBold to the four-argument
 * form.
 */
using System.Drawing;


namespace Aspose.Cells.Internal.Rendering
{
    internal abstract class TextHandler
    {
        
        public abstract string HandleArabicText(string text);

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public abstract string GetSubstituteFontName(string familyName, FontStyle style, bool isCheckBold, string text);

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public string  GetSubstituteFontName(string familyName, FontStyle style, string text)
        {
            return GetSubstituteFontName(familyName, style, false, text);
        }
    }
}
