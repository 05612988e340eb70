/*
 * Seven ordered levels numbered 0 through 6, with Level0 as the default.
 */
#nullable disable
#pragma warning disable CS1591
internal enum RenderQuality
{
  Level0,
  Level1,
  Level2,
  Level3,
  Level4,
  Level5,
  Level6,
}
