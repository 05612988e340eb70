internal enum TextAlignmentMode
{
    /// <summary>
    /// Normal horizontal alignment.
    /// </summary>
    NormalHorizontal,
    /// <summary>
    /// Left horizontal alignment.
    /// </summary>
    Left,
    /// <summary>
    /// Center horizontal alignment.
    /// </summary>
    Centre,
    /// <summary>
    /// Right horizontal alignment.
    /// </summary>
    Right,
    /// <summary>
    /// Continous horizontal alignment.
    /// </summary>
    ContinuousHorizontal
}
