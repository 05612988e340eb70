using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

/// <summary>
/// Specifies the alignment of paragraph text.
/// </summary>
internal enum TextAlign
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
    Justified
}
