/// <summary>
/// Distinguishes four element tag kinds, with NoTag as the zero default value.
/// </summary>
internal enum ElementTag
{
	NoTag,
	LigTag,
	ListTag,
	ExtTag
}
