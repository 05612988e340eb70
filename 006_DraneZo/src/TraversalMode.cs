/// <summary>
/// Traversal choices normal, reversed and mirrored, numbered 0 to 2.
/// </summary>
internal enum TraversalMode
{
    Normal = 0,
    Reversed = 1,
    Mirrored = 2
}
