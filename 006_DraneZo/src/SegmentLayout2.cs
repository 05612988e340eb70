/*
 * Supplies the renderer's segments from CoordinateListFactory.CreatePointList3 over the canvas
 * surface.
 */
using System.Collections.Generic;

internal sealed partial class SegmentLayout2 : MarkerRenderer<SvgCircleElement> {
    protected override List<PathSeg> CreateSegments() {
        return CoordinateListFactory.CreatePointList3(this.GetCanvas().GetSurface());
    }

    /// <summary>
    /// The copy is a new instance bound to the same element and canvas.
    /// </summary>
    public override FilterNode CreateCopy() {
        return new SegmentLayout2(this.GetElement(), this.GetCanvas());
    }
}
