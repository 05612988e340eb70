/// <summary>
/// Four node kinds; Alias is 0, so it is what a default NodeKind holds.
/// </summary>
internal enum NodeKind
{
    Alias,
    Mapping,
    Scalar,
    Sequence,
}
