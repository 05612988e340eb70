/// <summary>
/// Five modes numbered 0 to 4, with Automatic as the default 0.
/// </summary>
internal enum VerticalAlignMode
{
  Automatic,
  Top,
  Center,
  Baseline,
  Bottom,
}
