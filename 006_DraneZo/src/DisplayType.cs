/// <summary>
/// Lists two display kinds, Block and Line, with values zero and one.
/// </summary>
internal enum DisplayType
{
  Block,
  Line,
}
