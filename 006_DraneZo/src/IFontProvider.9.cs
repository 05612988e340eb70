/*
 * Resolves MeasureSource fonts by family and System.Drawing.FontStyle, by style alone, or as a
 * default.
 */
using System.Runtime.CompilerServices;

       internal interface IFontProvider
    {
        MeasureSource GetFont(string familyName , System.Drawing.FontStyle style , bool exactMatch);
        MeasureSource GetFont(System.Drawing.FontStyle style);
        MeasureSource GetDefaultFont();
    }
