/// <summary>
/// Four tag kinds; NoTag is first, so it is the enum's default value.
/// </summary>
internal enum TagKind
{
    NoTag,
    LigTag,
    ListTag,
    ExtTag
}
