/// <summary>
/// Four tag kinds numbered zero to three, with NoTag as zero.
/// </summary>
internal enum TagKind
{
    NoTag = 0,
    LigTag = 1,
    ListTag = 2,
    ExtTag = 3
}
