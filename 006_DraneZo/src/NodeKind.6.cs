/// <summary>
/// Node kinds numbered 0 to 3: Alias, Mapping, Scalar and Sequence.
/// </summary>
internal enum NodeKind
{
  Alias,
  Mapping,
  Scalar,
  Sequence,
}
