/*
 * Registers node lists under keys and finds nodes by key, then builds layout pieces. Lines and
 * regions are created inside a layout area; spans, blocks and bars take the CursorPosition that
 * CreateLine returns.
 */
using System.Collections.Generic;
using System.Globalization;

interface ILayoutBuilder
{
    void Register(NodeKey key, List<INode> nodes);
    INode Find(NodeKey key);
    CursorPosition CreateLine(LayoutArea area, LineInfo line);
    RegionBox CreateRegion(LayoutArea area, RegionInfo region);
    SpanBox CreateSpan(CursorPosition position, SpanInfo span);
    BlockBox CreateBlock(CursorPosition position, BlockInfo block);
    BarBox CreateBar(CursorPosition position, BarSpec spec, BarInfo bar);
    /// <summary>
    /// Differs from CreateBar only by taking a layout item instead of bar info.
    /// </summary>
    BarBox CreateBarStyled(CursorPosition position, BarSpec spec, LayoutItem item);
}
