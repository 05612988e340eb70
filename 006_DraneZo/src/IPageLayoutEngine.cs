/*
 * Layout contract in which Layout places nodes and Measure yields a node. Boxes and runs are built
 * from a source and style, then arranged, placed, or flowed with text or image items.
 */
using System.Collections.Generic;

internal interface IPageLayoutEngine
{
    void Layout(LayoutContext context, List<ILayoutNode> nodes);

    ILayoutNode Measure(LayoutContext context);

    LayoutBox CreateBox(LayoutSource source, BoxStyle style);

    LayoutRun CreateRun(LayoutSource source, RunStyle style);

    ArrangeResult Arrange(LayoutBox box, ArrangeOptions options);

    PlacementResult Place(LayoutBox box, PlacementOptions options);

    FlowResult Flow(LayoutBox box, FlowContext context, TextFlowItem item);

    FlowResult Flow(LayoutBox box, FlowContext context, ImageFlowItem item);
}
