#pragma warning disable CS1591

/// <summary>
/// Represents a text node of kind 5.
/// </summary>
internal sealed class TextNodeKind5 : TextNodeBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TextNodeKind5"/> class.
    /// </summary>
    public TextNodeKind5()
        : base(5, StringTable.GetString2(-231465259), 16487)
    {
    }
}
