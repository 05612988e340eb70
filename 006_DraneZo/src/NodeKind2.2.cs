/// <summary>
/// Lists four node kinds numbered 0 to 3, with Alias first.
/// </summary>
internal enum NodeKind2 : int
{
    Alias = 0,
    Mapping = 1,
    Scalar = 2,
    Sequence = 3,
}
