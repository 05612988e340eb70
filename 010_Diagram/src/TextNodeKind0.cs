#pragma warning disable CS1591

/// <summary>
/// Represents a text node of kind 0.
/// </summary>
internal sealed class TextNodeKind0 : TextNodeBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TextNodeKind0"/> class.
    /// </summary>
    public TextNodeKind0()
        : base(0, StringTable.GetString2(-231447854), 16462)
    {
    }
}
