/// <summary>
/// Four tag kinds; NoTag is zero, so a default-initialized value is NoTag.
/// </summary>
internal enum TagKind
{
	NoTag,
	LigTag,
	ListTag,
	ExtTag
}
