/// <summary>
/// Script-exposed gradient that accepts color stops, each given as an offset and a color string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface ICanvasGradient {
  [Binding("addColorStop")]
  void AddColorStop(double offset, string color);
}
