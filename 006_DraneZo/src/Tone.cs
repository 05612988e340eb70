/// <summary>
/// Seven ordered levels, Level0 through Level6, valued zero to six.
/// </summary>
internal enum Tone
{
  Level0,
  Level1,
  Level2,
  Level3,
  Level4,
  Level5,
  Level6,
}
