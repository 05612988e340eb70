/// <summary>
/// Chooses between block-level and line-level placement of content.
/// </summary>
internal enum DisplayKind
{
    Block,

    Line
}
