/*
 * Keeps word-wrap, line-spacing, indent and hyphen settings together with a change flag. The
 * wrap-mode, line-spacing and indent setters raise the flag, while HyphenSymbol and the
 * constructors do not, so a new instance reports no changes until one of those setters runs.
 * Duplicate builds a copy through those setters.
 */
namespace DraneZo.Text;

public sealed class TextFormattingOptions : TextOptions
{
    public enum WordWrapMode
    {
        NoWrap,
        DiscretionaryHyphenation,
        ByWords,
        Undefined
    }

    public enum LineSpacingMode
    {
        FontSize,
        FullSize
    }

    private WordWrapMode wrapMode;

    private LineSpacingMode lineSpacing;

    private float subsequentLinesIndent;

    private float firstLineIndent;

    /// <summary>
    /// Only MarkChanged writes this flag, and every property setter that calls it passes true.
    /// </summary>
    private bool hasChanges;

    private string hyphenSymbol;

    public WordWrapMode WrapMode
    {
        get
        {
            return wrapMode;
        }
        set
        {
            wrapMode = value;
            MarkChanged(value: true);
        }
    }

    public LineSpacingMode LineSpacing
    {
        get
        {
            return lineSpacing;
        }
        set
        {
            lineSpacing = value;
            MarkChanged(value: true);
        }
    }

    public string HyphenSymbol
    {
        get
        {
            return hyphenSymbol;
        }
        set
        {
            hyphenSymbol = value;
        }
    }

    public float SubsequentLinesIndent
    {
        get
        {
            return subsequentLinesIndent;
        }
        set
        {
            subsequentLinesIndent = value;
            MarkChanged(value: true);
        }
    }

    public float FirstLineIndent
    {
        get
        {
            return firstLineIndent;
        }
        set
        {
            firstLineIndent = value;
            MarkChanged(value: true);
        }
    }

    public TextFormattingOptions(WordWrapMode wrapMode)
    {
        HyphenSymbol = string.Empty;
        // Writing the field directly means the constructor does not raise the change flag.
        this.wrapMode = wrapMode;
    }

    public TextFormattingOptions()
    {
        HyphenSymbol = string.Empty;
        wrapMode = WordWrapMode.Undefined;
    }

    internal bool HasChanges()
    {
        return hasChanges;
    }

    /// <summary>
    /// The flag takes whatever value is passed, so passing false clears it.
    /// </summary>
    internal void MarkChanged(bool value)
    {
        hasChanges = value;
    }

    internal TextFormattingOptions Duplicate()
    {
        // The copy's setters raise its change flag whatever the source's flag is, and HyphenSymbol
        // is not copied, so the copy keeps an empty one.
        TextFormattingOptions textFormattingOptions = new TextFormattingOptions(WrapMode);
        textFormattingOptions.LineSpacing = LineSpacing;
        textFormattingOptions.SubsequentLinesIndent = SubsequentLinesIndent;
        textFormattingOptions.FirstLineIndent = FirstLineIndent;
        return textFormattingOptions;
    }
}
