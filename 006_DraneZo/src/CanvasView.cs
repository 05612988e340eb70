/*
 * Keeps the current canvas size and a ViewportLayout chosen from a paper-size table by
 * width-to-height ratio, and turns each UpdateCanvas call into one WordBlock submitted through the
 * inherited resources. The layout is rebuilt only when the incoming size differs or on the first
 * update. The slot word is sent only when the slot changes.
 */
using System.Drawing;
using System;

internal sealed class CanvasView
    : ContextBase2
{
    private SizeF canvasSize;

    private ViewportLayout layout;

    private Int32 slot;

    private bool firstUpdate = true;

    public CanvasView(IPageContent content) : base(content)
    {
        // The initial size comes from a registry entry, whose Left and Top serve as width and
        // height.
        var result = ChartRegistry.GetEntryByName(StringDecoder2.GetString(1580205556), 0);
        var movieWidth = result.Left;
        var movieHeight = result.Top;
        canvasSize = new SizeF(movieWidth, movieHeight);
        ResizeLayout((int)result.Left, (int)result.Top);
    }

    public void UpdateCanvas(SizedItem item)
    {
        var block = new WordBlock();
        // firstUpdate forces the layout words onto the first block even when the item's size
        // equals the size set in the constructor.
        if (!canvasSize.Equals(item.GetSize()) || firstUpdate)
        {
            var newSize = item.GetSize();
            ResizeLayout((int)newSize.Width, (int)newSize.Height);
            block.SetWordA(layout.GetPath().GetIndex());
            if (layout.GetPath().IsLocked)
            {
                block.SetWordO(1);
            }
            else
            {
                block.SetWordO(0);
            }
            canvasSize = item.GetSize();
            if (firstUpdate)
            {
                firstUpdate = false;
            }
        }
        // slot starts at 0, so an item in slot 0 never sets word H until another slot has been
        // seen.
        if (slot != item.GetSlot())
        {
            block.SetWordH(item.GetSlot());
            slot = item.GetSlot();
        }
        block.SetWordE(0f);
        block.IsEnabled = true;
        resources.Submit(block);
    }

    private void ResizeLayout(int weight, int hight)
    {
        // Sizes arrive truncated to int, so 800.7 by 600.2 is looked up as 800 by 600.
        var margins = PaperSizeTable.FindPaperSizeByRatio(weight, hight);
        layout = new ViewportLayout(margins);
    }

    public SizeF GetCanvasSize()
    {
        return canvasSize;
    }

    public ViewportLayout GetSurface()
    {
        return layout;
    }
}
