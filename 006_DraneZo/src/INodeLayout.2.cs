/// <summary>
/// Arranges a node from two ints and node options.
/// </summary>
internal interface INodeLayout
{
  void Arrange(int p0, int p1, NodeOptions p2);
}
