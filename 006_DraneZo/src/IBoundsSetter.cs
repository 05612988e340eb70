/*
 * Extends IRectangleBase with a setter taking four integers and an offset setter taking three.
 */
#nullable disable
internal interface IBoundsSetter : IRectangleBase
{
  void SetBounds(int p0, int p1, int p2, int p3);

  void SetOffset(int p0, int p1, int p2);
}
