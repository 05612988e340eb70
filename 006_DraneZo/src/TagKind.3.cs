/// <summary>
/// Tag kinds 0 to 3; NoTag is 0 and so the default.
/// </summary>
internal enum TagKind
{
	NoTag,
	LigTag,
	ListTag,
	ExtTag
}
