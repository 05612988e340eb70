namespace DraneZo.Text;

/// <summary>
/// Provides text layout parameters (text wrapping inside rectangle and line spacing)
/// when rendering text fragments (<see cref="TextFragment" />).
/// </summary>
public sealed class TextFormattingOptions : TextOptions
{
    /// <summary>
    /// Defines word wrapping mode of text fragment.
    /// </summary>
    public enum WordWrapMode
    {
        /// <summary>
        /// No text wraps are performed. Text is drawn according to options and it can come out of text fragment rectangle.
        /// </summary>
        NoWrap,

        /// <summary>
        /// Text is wrapped if it exceeds text fragment rectangle bounds. Wrap is performed on the basis
        /// of dictionary of words (<see cref="HyphenationDictionary" />).
        /// </summary>
        DiscretionaryHyphenation,

        /// <summary>
        /// Text is wrapped if it exceeds text fragment rectangle bounds.
        /// </summary>
        ByWords,

        /// <summary>
        /// Value taken when no wrap mode is passed to the constructor.
        /// </summary>
        Undefined
    }

    /// <summary>
    /// Defines appropriate behavior for line spacing.
    /// </summary>
    public enum LineSpacingMode
    {
        /// <summary>
        /// Line spacing is equal to font size.
        /// </summary>
        FontSize,

        /// <summary>
        /// Line spacing is equal to Leading value.
        /// </summary>
        FullSize
    }

    private WordWrapMode _wordWrapMode;
    private LineSpacingMode _lineSpacingMode;
    private float _subsequentLinesIndent;
    private float _firstLineIndent;
    private bool _wasModified = false;
    private string _hyphenation;

    /// <summary>
    /// Initializes a new instance of the <see cref="TextFormattingOptions" /> class.
    /// </summary>
    /// <param name="wrapMode">The word wrapping mode.</param>
    /// <remarks>
    /// This option specifies how text fragments handle word wrapping inside their rectangle.
    /// </remarks>
    public TextFormattingOptions(WordWrapMode wrapMode)
    {
        // Starts empty so no hyphen symbol is drawn unless one is set.
        HyphenSymbol = string.Empty;
        // Assigning the field rather than WrapMode keeps the changed flag false for a new
        // instance; line spacing starts as FontSize and both indents as 0.
        _wordWrapMode = wrapMode;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextFormattingOptions" /> class.
    /// </summary>
    public TextFormattingOptions()
    {
        HyphenSymbol = string.Empty;
        // No wrap mode is given here, so Undefined is stored; the changed flag still stays false.
        _wordWrapMode = WordWrapMode.Undefined;
    }

    internal bool IsChanged()
        => _wasModified;

    /// <summary>
    /// Every public setter except HyphenSymbol passes true; passing false clears the flag until the
    /// next setter call.
    /// </summary>
    internal void SetChanged(bool value)
    {
        _wasModified = value;
    }

    internal TextFormattingOptions CreateCopy()
    {
        // The object initializer goes through the setters, so the copy always reports IsChanged as
        // true, whatever the source's flag was.
        return new TextFormattingOptions(WrapMode) { LineSpacing = LineSpacing, SubsequentLinesIndent = SubsequentLinesIndent, FirstLineIndent = FirstLineIndent };
    }

    /// <summary>
    /// Gets or sets the word wrapping mode.
    /// </summary>
    /// <remarks>
    /// Controls how text fragments handle word wrapping within their rectangle.
    /// </remarks>
    public WordWrapMode WrapMode
    {
        get => _wordWrapMode;
        set
        {
            _wordWrapMode = value;
            // Marked as changed even when the new value equals the old one.
            SetChanged(true);
        }
    }

    /// <summary>
    /// Gets or sets the line spacing mode.
    /// </summary>
    /// <remarks>
    /// Determines whether line spacing is based on font size or a full leading value.
    /// </remarks>
    public LineSpacingMode LineSpacing
    {
        get => _lineSpacingMode;
        set
        {
            _lineSpacingMode = value;
            SetChanged(true);
        }
    }

    /// <summary>
    /// Gets or sets the hyphenation symbol used if the word is cut during text wrapping.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If text fragment is wrapping text with certain wrapping mode (see
    /// <see
    ///     cref="WrapMode" />
    /// ), the hyphenation symbol will also be transferred
    /// onto the trailing line to show how the words were split. Leave this property empty to have no symbol transferred.
    /// </para>
    /// <para>
    /// Note that the hyphenation symbol is not added into the text string attached to <see cref="TextFragment" />, it is just
    /// drawn in the 'pasted' line of text.
    /// </para>
    /// </remarks>
    public string HyphenSymbol
    {
        get => _hyphenation;
        // Unlike the other setters, this one does not call SetChanged, so changing only the symbol
        // leaves IsChanged as it was.
        set { _hyphenation = value; }
    }

    /// <summary>
    /// Gets or sets the indent for subsequent lines of text in the text fragment.
    /// </summary>
    /// <remarks>
    /// A value greater than 0 applies an indentation to all lines except the first one.
    /// </remarks>
    public float SubsequentLinesIndent
    {
        get => _subsequentLinesIndent;
        set
        {
            _subsequentLinesIndent = value;
            SetChanged(true);
        }
    }

    /// <summary>
    /// Gets or sets the indent for the first line of text in the text fragment.
    /// </summary>
    /// <remarks>
    /// A value greater than 0 applies an indentation to the first line only.
    /// </remarks>
    public float FirstLineIndent
    {
        get => _firstLineIndent;
        set
        {
            _firstLineIndent = value;
            SetChanged(true);
        }
    }
}
