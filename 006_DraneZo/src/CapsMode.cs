/// <summary>
/// Picks capitalization: none, small caps or all caps; None is the default zero value.
/// </summary>
internal enum CapsMode
{
  None,
  Small,
  All,
}
