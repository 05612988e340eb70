/// <summary>
/// Keys for paragraph-level properties. Values are explicit and run from 0 to 13 with no gaps, so
/// reordering members does not change any number.
/// </summary>
internal enum ParagraphProperty
{
    /// <summary>
    /// Gets or sets a value indicating how the paragraph content within the paragraph is aligned.
    /// </summary>
    Alignment = 0,
    /// <summary>
    /// Specifies the size to be applied to table indentation locations when the table indentation is not equal to a multiple of the specified tab size in the current section.
    /// </summary>
    DefaultTabSize = 1,
    /// <summary>
    /// Specifies whether lines can break at arbitrary character boundaries in East Asian text.
    /// </summary>
    IsEastAsianLineBreakAllowed = 2,
    /// <summary>
    /// Gets or sets a value indicating the vertical alignment that shall be applied to each line of text within a paragraph.
    /// </summary>
    FontAlignment = 3,
    /// <summary>
    /// Specifies whether to allow punctuation to be laid out outside the text margins.
    /// </summary>
    IsHangingPunctuationAllowed = 4,
    /// <summary>
    /// Re-indent the paragraph upon reaching the left margin
    /// </summary>
    TextIdentation = 5,
    /// <summary>
    /// Used to explicitly specify that Latin text lines cannot break within a word and only between two words.
    /// </summary>
    IsLatinLineBreakAllowed = 6,
    /// <summary>
    /// Gets or sets left margin in points for the paragraph.
    /// </summary>
    LeftMargin = 7,
    /// <summary>
    /// Gets or sets right margin in points for the paragraph.
    /// </summary>
    RightMargin = 8,
    /// <summary>
    /// Determines whether the preferred direction of text characters within this paragraph shall be right-to-left.
    /// </summary>
    RightToLeftFlowDirection = 9,
    /// <summary>
    /// Specifies the default properties of Run inside paragraph.
    /// </summary>
    DefaultRunProperties = 10,
    /// <summary>
    /// Gets or sets the height in points for each line within the paragraph.
    /// </summary>
    LineSpacing = 11,
    /// <summary>
    /// Gets or sets the distance in points after the last line of text in the current paragraph.
    /// </summary>
    SpaceAfter = 12,
    /// <summary>
    /// Gets or sets the distance in points before the first line of text in the current paragraph.
    /// </summary>
    SpaceBefore = 13,

}
