using System.Drawing;
using DraneZo.Operators;
using DraneZo.Text;
using System.Linq;
using DraneZo;
using System.Runtime.CompilerServices;

namespace DraneZo.Text;

/// <summary>
/// Specifies rules used to format <see cref="T:DraneZo.Text.TextFragment" /> and similar entities.
/// </summary>
public sealed class TextFormattingOptions : TextOptions
{
    /// <summary>
    /// Options for <see cref="P:DraneZo.Text.TextFormattingOptions.LineSpacing" /> property.
    /// </summary>
    public enum LineSpacingMode
    {
        /// <summary>
        /// Font size will be used to move to the start of the next line of text.
        /// </summary>
        FontSize,
        /// <summary>
        /// The distance between the bottom of one text line and the top of the next text line.
        /// </summary>
        FullSize
    }

    /// <summary>
    /// Options for <see cref="P:DraneZo.Text.TextFormattingOptions.WrapMode" /> property.
    /// </summary>
    public enum WordWrapMode
    {
        /// <summary>
        /// No word wrapping.
        /// </summary>
        NoWrap,
        /// <summary>
        /// "Hyphenate words". Splits text at hyphens and then joins strings back, trying to not exceed specified width.
        /// </summary>
        DiscretionaryHyphenation,
        /// <summary>
        /// Splits text by spaces and then joins strings back, trying to not exceed specified width.
        /// </summary>
        ByWords,
        /// <summary>
        /// Default value for default constructor, similar to <see cref="F:DraneZo.Text.TextFormattingOptions.WordWrapMode.NoWrap" />.
        /// </summary>
        Undefined
    }

    private WordWrapMode wordWrapMode;

    private LineSpacingMode lineSpacingMode;

    private float subsequentLinesIndent;

    private float firstLineIndent;

    /// <summary>
    /// Starts false and is set to true by every property setter except HyphenSymbol. Only
    /// SetModified can clear it.
    /// </summary>
    private bool modified;

    private string hyphenSymbol;

    /// <summary>
    /// Returns <c>true</c> if text options properties were changed after creation.
    /// </summary>
    internal bool IsModified()
    {
        return modified;
    }

    /// <summary>
    /// Sets "options were changed" flag for these text options.
    /// </summary>
    internal void SetModified(bool value)
    {
        modified = value;
    }

    /// <summary>
    /// Copy this object properties to a new object.
    /// </summary>
    internal TextFormattingOptions Duplicate()
    {
        // The copy gets HyphenSymbol as an empty string whatever the source holds. The
        // object-initializer setters each call SetModified(true), so the copy always reports
        // IsModified() as true, even when the source was never changed.
        return new TextFormattingOptions(WrapMode)
        {
            LineSpacing = LineSpacing,
            SubsequentLinesIndent = SubsequentLinesIndent,
            FirstLineIndent = FirstLineIndent
        };
    }

    /// <summary>
    /// Initializes an instance of <see cref="T:DraneZo.Text.TextFormattingOptions" /> class.
    /// </summary>
    public TextFormattingOptions(WordWrapMode wrapMode)
    {
        HyphenSymbol = string.Empty;
        // The field is assigned directly rather than through WrapMode, so a new instance starts
        // with the modified flag false.
        wordWrapMode = wrapMode;
    }

    /// <summary>
    /// Initializes an instance of <see cref="T:DraneZo.Text.TextFormattingOptions" /> class.
    /// </summary>
    public TextFormattingOptions()
    {
        HyphenSymbol = string.Empty;
        // The field is assigned directly so that a default-constructed instance is not marked
        // modified.
        wordWrapMode = WordWrapMode.Undefined;
    }

    /// <summary>
    /// Specifies text wrapping behavior.
    /// </summary>
    public WordWrapMode WrapMode
    {
        get
        {
            return wordWrapMode;
        }
        set
        {
            wordWrapMode = value;
            // This is set even when the new value equals the current one.
            SetModified(true);
        }
    }

    /// <summary>
    /// Specifies line spacing mode of text.
    /// </summary>
    public LineSpacingMode LineSpacing
    {
        get
        {
            return lineSpacingMode;
        }
        set
        {
            lineSpacingMode = value;
            SetModified(true);
        }
    }

    /// <summary>
    /// Gets or sets symbol used after hyphenated word, if last word in text part is hyephenated by second part. Default value is empty string.
    /// </summary>
    public string HyphenSymbol
    {
        get
        {
            return hyphenSymbol;
        }
        set
        {
            // Unlike the other setters, this one leaves the modified flag untouched, so changing
            // only the hyphen symbol is not reported by IsModified().
            hyphenSymbol = value;
        }
    }

    /// <summary>
    /// Returns or sets indent of text, that will be applied to all the subsequent lines of text. Set this property to a negative value to make the first line "hang" from the left boundary.In that case first line will be first wrapped to not exceed FirstLineIndent.
    /// </summary>
    public float SubsequentLinesIndent
    {
        get
        {
            return subsequentLinesIndent;
        }
        set
        {
            subsequentLinesIndent = value;
            SetModified(true);
        }
    }

    /// <summary>
    /// Returns or sets indent of first line of text. Text, that exceeds (FirstLineIndent + WrapWidth) will be put on the second line. Use this property to make "hanging" paragraphs.
    /// </summary>
    public float FirstLineIndent
    {
        get
        {
            return firstLineIndent;
        }
        set
        {
            firstLineIndent = value;
            // Indents are stored as given, with no range check. Negative values are kept as they
            // are.
            SetModified(true);
        }
    }
}
