/*
 * Chart group collection whose BuildSegment creates a ChartItem for an index from the
 * ChartContext2 held in aumt, appends it to InnerList and returns it.
 */
using Aspose.Cells;

internal sealed class ItemCollection3 : ChartGroupTarget
{
    internal ItemCollection3(ChartElement element)
        : base(element)
    {
    }

    internal override TextStyleBase BuildSegment(int index)
    {
        ChartContext2 context = (ChartContext2)this.aumt;
        ChartItem item = new ChartItem(context, context.GetLayout2(), index);
        this.InnerList.Add(item);
        return item;
    }
}
