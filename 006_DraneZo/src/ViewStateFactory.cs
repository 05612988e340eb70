/*
 * Renders markers over SvgRectElement, building its PathSeg list from frez() data via
 * CoordinateListFactory and cloning itself from frey() and frez().
 */
using System.Collections.Generic;

#nullable disable
internal sealed partial class ViewStateFactory : MarkerRenderer<SvgRectElement>
{
  protected override List<PathSeg> __nebcf8c919ebffed0f88bd9d1()
  {
    List<PathSeg> points = CoordinateListFactory.CreatePointList6(this.frez().__n9d494ef7d9e87b70d08a07f0());
    return points;
  }

  public override FilterNode CreateInstance()
  {
    return new ViewStateFactory(this.frey(), this.frez());
  }
}
