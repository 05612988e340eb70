/*
 * Stores the wrap, line-spacing, indent and hyphen settings, and records whether wrap mode, line
 * spacing or either indent was assigned through its property. SetModified writes that shared flag
 * and IsModified reads it. The hyphen setter and both constructors leave the flag as it is.
 */
namespace DraneZo.Text;

public sealed class TextFormattingOptions : TextOptions
{
    public enum LineSpacingMode
    {
        FontSize,

        FullSize
    }

    public enum WordWrapMode
    {
        NoWrap,

        DiscretionaryHyphenation,

        ByWords,

        Undefined
    }

    private WordWrapMode m_wrapMode;

    private LineSpacingMode m_lineSpacingMode;

    private float m_subsequentLinesIndent;

    private float m_firstLineIndent;

    /// <summary>
    /// Only the four marked setters set this to true, and none of them clears it, so it stays true
    /// until SetModified(false) is called.
    /// </summary>
    private bool m_valuesEnteredByUser;

    private string m_hyphenSymbol;

    public WordWrapMode WrapMode
    {
        get
        {
            return m_wrapMode;
        }
        set
        {
            m_wrapMode = value;
            SetModified(value: true);
        }
    }

    public LineSpacingMode LineSpacing
    {
        get
        {
            return m_lineSpacingMode;
        }
        set
        {
            m_lineSpacingMode = value;
            SetModified(value: true);
        }
    }

    public string HyphenSymbol
    {
        get
        {
            return m_hyphenSymbol;
        }
        set
        {
            m_hyphenSymbol = value;
        }
    }

    public float SubsequentLinesIndent
    {
        get
        {
            return m_subsequentLinesIndent;
        }
        set
        {
            m_subsequentLinesIndent = value;
            SetModified(value: true);
        }
    }

    public float FirstLineIndent
    {
        get
        {
            return m_firstLineIndent;
        }
        set
        {
            m_firstLineIndent = value;
            SetModified(value: true);
        }
    }

    public TextFormattingOptions(WordWrapMode wrapMode)
    {
        HyphenSymbol = string.Empty;
        // The field is written directly so that construction does not mark the options as
        // modified.
        m_wrapMode = wrapMode;
    }

    public TextFormattingOptions()
    {
        HyphenSymbol = string.Empty;
        // Undefined is the wrap mode used when none is given.
        m_wrapMode = WordWrapMode.Undefined;
    }

    internal bool IsModified()
    {
        return m_valuesEnteredByUser;
    }

    internal void SetModified(bool value)
    {
        m_valuesEnteredByUser = value;
    }

    internal TextFormattingOptions CopyOptions()
    {
        // The constructor leaves the copy's flag false, but the three property assignments below
        // set it to true whatever the source's flag was. HyphenSymbol is not copied, so it stays
        // empty.
        TextFormattingOptions textFormattingOptions = new TextFormattingOptions(WrapMode);
        textFormattingOptions.LineSpacing = LineSpacing;
        textFormattingOptions.SubsequentLinesIndent = SubsequentLinesIndent;
        textFormattingOptions.FirstLineIndent = FirstLineIndent;
        return textFormattingOptions;
    }
}
