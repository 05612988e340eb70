/// <summary>
/// Looks up path sources by key and layout or render entries by int.
/// </summary>
internal interface RenderContext
{
  IPathSource GetItemByKey(PathKey p0);

  LayoutInfo GetLayoutAt(int p0);

  LayoutInfo GetItemOrDefault(int p0);

  RenderEntry GetEntry(int p0);
}
