/// <summary>
/// Four tag kinds valued 0 to 3, where NoTag is the default.
/// </summary>
internal enum NodeTagKind
{
	NoTag,
	LigTag,
	ListTag,
	ExtTag
}
