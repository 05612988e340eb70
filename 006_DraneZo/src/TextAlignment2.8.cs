internal enum TextAlignment2
{
    /// <summary>
    /// Left Alignment
    /// </summary>
    Left,

    /// <summary>
    /// Center Alignment
    /// </summary>
    Center,

    /// <summary>
    /// Right Alignment
    /// </summary>
    Right,

    /// <summary>
    /// Justified Alignment
    /// </summary>
    Justified
}
