/// <summary>
/// Modes numbered 0 to 2: Pad, Repeat and Reflect, with Pad the default.
/// </summary>
internal enum SpreadMode2
{
  Pad,
  Repeat,
  Reflect,
}
