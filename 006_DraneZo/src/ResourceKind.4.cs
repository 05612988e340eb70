/// <summary>
/// Resource type.
/// </summary>
internal enum ResourceKind : int
{
    /// <summary>
    /// Unknown resource type.
    /// </summary>
    None = 0,

    /// <summary>
    /// Fonts resource type.
    /// </summary>
    Font = 1,

    /// <summary>
    /// Patterns resource type.
    /// </summary>
    Pattern = 2,

    /// <summary>
    /// ExtGraphicsState resource type.
    /// </summary>
    ExtGState = 3,

    /// <summary>
    /// XObject resource type.
    /// </summary>
    XObject = 4,
}
