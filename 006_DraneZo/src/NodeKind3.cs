/// <summary>
/// Four node kinds numbered from zero, so the default value is Alias.
/// </summary>
internal enum NodeKind3
{
	Alias = 0,
	Mapping = 1,
	Scalar = 2,
	Sequence = 3
}
