/// <summary>
/// Tests whether the integer point (x, y) overlaps the implementing shape.
/// </summary>
internal interface ICollisionTest {
  bool Overlaps(int x, int y);
}
