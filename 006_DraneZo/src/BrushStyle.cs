/// <summary>
/// Names the fill kinds a brush can use, from Solid to Tiling. The members take implicit values
/// counting from zero in the order they are declared.
/// </summary>
internal enum BrushStyle
{
  Solid,
  Hatch,
  Texture,
  LinearGradient,
  RadialGradient,
  PathGradient,
  Tiling,
}
