/// <summary>
/// Numbers the ways an area can be filled: solid, texture or linear gradient.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal enum FillKind {
  Solid = 0,
  Texture = 1,
  LinearGradient = 2,
}
