/// <summary>
/// Render state with text alignment, opacity, scale and visibility, plus paint source and clip path
/// getters.
/// </summary>
internal interface IRenderState
{
  void SetTextAlignment(TextAlignment alignment);
  IPaintSource GetPaintSource();
  double GetOpacity();
  void SetOpacity(double value);
  double GetScale();
  void SetScale(double value);
  IClipPath GetClipPath();
  bool IsVisible();
  void SetVisible(bool value);
}
