/// <summary>
/// Supplies a scaler, a float size, and font data streams opened by font name.
/// </summary>
internal interface IFontSource {
  IScalable GetScaler();
  float GetSize();
  System.IO.Stream OpenFont(string name);
}
