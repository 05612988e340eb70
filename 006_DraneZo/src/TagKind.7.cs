/// <summary>
/// Four tag kinds; NoTag is 0 and therefore the default.
/// </summary>
enum TagKind {
    NoTag,

    LigTag,

    ListTag,

    ExtTag,
}
