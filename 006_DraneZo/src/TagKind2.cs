/// <summary>
/// Four tag kind codes, 0 to 3: NoTag, LigTag, ListTag and ExtTag.
/// </summary>
internal enum TagKind2 : int {
    NoTag = 0,
    LigTag = 1,
    ListTag = 2,
    ExtTag = 3,
}
