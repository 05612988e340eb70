/*
 * Validates and processes DraneZo.Page objects, and has a parameterless Finish.
 */
using System.Runtime.CompilerServices;

       internal interface IPageProcessor
    {
        void ValidatePage(DraneZo.Page page);
        void Finish();
        void ProcessPage(DraneZo.Page page , GlyphInfo2 glyphInfo);
    }
