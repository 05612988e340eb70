/// <summary>
/// Mutable text state: spacing, horizontal scale, leading, render mode, font size and index, rise,
/// line width, and text and line matrices.
/// </summary>
internal struct TransformState {
  internal float CharSpacing;
  internal float WordSpacing;
  internal float HorizontalScale;
  
  internal float Leading;
  internal int RenderMode;
  internal float FontSize;
  internal DraneZo.Matrix TextMatrix;
  internal int FontIndex;
  internal float Rise;
  internal DraneZo.Matrix LineMatrix;
  internal float LineWidth;
}
