/// <summary>
/// Four tags numbered in order from 0: NoTag, LigTag, ListTag and ExtTag.
/// </summary>
internal enum LigatureTag
{
	NoTag,
	LigTag,
	ListTag,
	ExtTag
}
