/// <summary>
/// Mutable triple of integers X, Y and Z.
/// </summary>
internal sealed class Vector3i {
  internal int X;
  internal int Y;
  internal int Z;
}
