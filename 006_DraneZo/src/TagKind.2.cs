/// <summary>
/// Four tag kinds, numbered 0 to 3: NoTag, LigTag, ListTag and ExtTag.
/// </summary>
internal enum TagKind {
	NoTag = 0,
	LigTag = 1,
	ListTag = 2,
	ExtTag = 3,
}
