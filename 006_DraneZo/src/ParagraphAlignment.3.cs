/// <summary>
/// Specifies the alignment of paragraph text.
/// </summary>
internal enum ParagraphAlignment
{
    /// <summary>
    /// Aligns text to left.
    /// </summary>
    Left,

    /// <summary>
    /// Aligns text to center.
    /// </summary>
    Center,

    /// <summary>
    /// Aligns text to right.
    /// </summary>
    Right,

    /// <summary>
    /// Aligns text to left and right.
    /// </summary>
    Justified,

    /// <summary>
    /// Justifies Low Unicode.
    /// </summary>
    JustifiedLow,

    /// <summary>
    /// Justifies Distributed Unicode (Japan and China).
    /// </summary>
    Distributed,

    /// <summary>
    /// Justifies Thai Distributed Unicode
    /// </summary>
    ThaiDistributed
}
