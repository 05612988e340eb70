/// <summary>
/// Tag kinds, with NoTag as the zero default.
/// </summary>
internal enum TagKind
{
    NoTag,
    LigTag,
    ListTag,
    ExtTag
}
