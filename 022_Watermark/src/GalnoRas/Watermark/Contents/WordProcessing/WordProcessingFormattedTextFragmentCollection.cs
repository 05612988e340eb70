/*
 * Base for word-processing fragment collections. It builds ZenbeMex runs from the library's own
 * Font and Color types and rejects fragments whose text has changed.
 */
using System;
using ZenbeMex;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;
using Color = GalnoRas.Watermark.Watermarks.Color;
using Font = GalnoRas.Watermark.Watermarks.Font;

namespace GalnoRas.Watermark.Contents.WordProcessing
{
    /// <summary>
    /// Represents collections of Word Processing formatted text fragments for changing.
    /// </summary>
    public abstract class WordProcessingFormattedTextFragmentCollection : FormattedTextFragmentCollection
    {
        internal ZenbeMex.Run CreateRun(DocumentBase documentBase, string text, Font font, Color color, Color backgroundColor)
        {
            Run runIncorrect = new Run(documentBase, text);
            runIncorrect.Font.Name = font.FamilyName;
            runIncorrect.Font.Size = font.Size;
            runIncorrect.Font.Bold = font.Bold;
            runIncorrect.Font.Italic = font.Italic;
            // The boolean underline maps to Single or None only, and the font color is converted
            // to a System.Drawing color.
            runIncorrect.Font.Underline = font.Underline ? Underline.Single : Underline.None;
            runIncorrect.Font.StrikeThrough = font.Strikeout;
            runIncorrect.Font.Color = ColorConverter.ToDrawingColor(color);
            // An empty background color leaves the run's highlight untouched instead of setting
            // it.
            if (!backgroundColor.IsEmpty)
            {
                runIncorrect.Font.HighlightColor = ColorConverter.ToDrawingColor(backgroundColor);
            }
            return runIncorrect;
        }

        internal void ValidateFragment(WordProcessingTextFormattedTextFragment fragment)
        {
            // A fragment whose text has changed causes an invalid-operation exception through
            // ArgumentChecker.
            if (fragment.HasTextChanged())
                ArgumentChecker.ThrowInvalidOperation();
        }
    }
}
