/*
 * Intersectable region that tests emptiness and infiniteness against a page context and can clone
 * itself.
 */
#nullable disable
internal interface IRelativeLocation
{
  void IntersectWith(IPathBuilder7 p0);

  void IntersectWith(IRelativeLocation p0);

  bool TestEmpty(IPageContext2 p0);

  bool TestInfinite(IPageContext2 p0);

  IRelativeLocation Clone();
}
