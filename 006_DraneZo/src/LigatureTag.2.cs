/*
 * Four tag kinds, with NoTag as the zero default.
 */
#nullable disable
#pragma warning disable CS1591
internal enum LigatureTag
{
  NoTag,
  LigTag,
  ListTag,
  ExtTag,
}
