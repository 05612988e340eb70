/// <summary>
/// Four tag kinds, with NoTag at zero as the default.
/// </summary>
internal enum TagKind {
  NoTag = 0,
  LigTag = 1,
  ListTag = 2,
  ExtTag = 3,
}
