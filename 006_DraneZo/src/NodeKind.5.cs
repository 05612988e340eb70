/// <summary>
/// Four node kinds, alias, mapping, scalar and sequence, numbered explicitly from zero.
/// </summary>
internal enum NodeKind
{
	Alias = 0,
	Mapping = 1,
	Scalar = 2,
	Sequence = 3
}
