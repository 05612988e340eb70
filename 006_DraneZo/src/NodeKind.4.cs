/// <summary>
/// Four node kinds, Alias through Sequence, numbered 0 to 3 in order.
/// </summary>
internal enum NodeKind
{
    Alias,
    Mapping,
    Scalar,
    Sequence,
}
