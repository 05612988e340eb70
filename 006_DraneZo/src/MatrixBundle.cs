/// <summary>
/// Mutable value bundle of four float coefficients, flags, factor, index, offset, weight, and
/// forward and inverse matrices.
/// </summary>
internal struct MatrixBundle
{
  internal float A;
  internal float B;
  internal float C;
  internal float D;
  internal int Flags;
  internal float Factor;
  internal DraneZo.Matrix Transform;
  internal int Index;
  internal float Offset;
  internal DraneZo.Matrix InverseTransform;
  internal float Weight;
}
