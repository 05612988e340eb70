/*
 * Stacks the visible children top to bottom. Each visible child that is itself a LayoutElement2 is
 * prepared first so its size is settled. The child is then placed at the left margin and the
 * running offset, which grows by the child's height, and the widest child sets ContentWidth.
 */
using System;

using System.Drawing;

internal sealed class ColumnLayout : LayoutElement2
{
    protected float RunningOffset;

    internal override void Prepare()
    {
        LayoutElement3 element = null;
        if (this.Margins != null)
        {
            this.RunningOffset += this.Margins.dlaz();
        }
        foreach (LayoutElement3 child in this.Children)
        {
            element = child;
            if (element.IsHidden())
            {
                continue;
            }
            LayoutElement2 container = element as LayoutElement2;
            if (container != null)
            {
                container.Prepare();
            }
            this.ContentWidth = Math.Max(element.GetSize().Width, this.ContentWidth);
            float left = (this.Margins != null) ? this.Margins.dlax() : 0f;
            element.SetPosition(new PointF(left, this.RunningOffset));
            this.RunningOffset += element.GetSize().Height;
        }
        // The final offset, which includes the starting margin, becomes the content height.
        this.ContentHeight = this.RunningOffset;
        this.AccumulateMargins();
    }
}
