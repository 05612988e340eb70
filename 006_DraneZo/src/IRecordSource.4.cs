/// <summary>
/// Loads from a drl source and lists IPaletteFrame frames.
/// </summary>
internal interface IRecordSource {
  void Load(drl source);
  System.Collections.Generic.List<IPaletteFrame> GetFrames();
}
