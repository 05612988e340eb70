/*
 * Lays child items out in rows, starting a new row when the next item would pass cfzx(). Arrange
 * resets the running row state and then handles items recursively, one call per index. cfzo ends
 * up as the widest row, and cfzp as the sum of the row heights plus cfzn.bagf() when cfzn is set.
 */
using System;
using System.Drawing;

internal sealed class FlowLayout : iyf
{
    internal override void Arrange()
    {
        this.ctux = 0f;
        this.ctuy = 0f;
        this.ctuz = 0f;
        this.Arrange(0, 0f, 0f);
        this.cfzp = this.ctux + this.ctuy;
        if (this.cfzn != null)
        {
            this.cfzp += this.cfzn.bagf();
        }
        this.__nbc6466d2d1541b584793fe5e();
    }

    private void Arrange(int index, float x, float y)
    {
        bool finished = index >= this.cfzr.Count;
        if (!finished)
        {
            ofw item = this.cfzr[index];
            bool isNested = item is gkm;
            if (isNested)
            {
                ((gkm)item).__n6f40a68a63003920ad8b0a96();
            }
            float rowWidth = this.ctuz;
            SizeF size = item.ecgu();
            bool fits = rowWidth + size.Width <= this.cfzx();
            // An empty row always takes the item, even when the item is wider than cfzx(), so
            // every row holds at least one item.
            bool addToRow = fits || this.ctuz == 0f;
            if (addToRow)
            {
                this.ctuz += size.Width;
                this.cfzo = Math.Max(this.ctuz, this.cfzo);
                this.ctuy = Math.Max(this.ctuy, size.Height);
            }
            else
            {
                this.ctux += this.ctuy;
                y += this.ctuy;
                this.ctuy = size.Height;
                this.ctuz = size.Width;
                this.cfzo = Math.Max(this.ctuz, this.cfzo);
                x = 0f;
            }
            this.Arrange(++index, x + size.Width, y);
            // X counts back from the right: with Width and cfzx() both 100 and items 30, 40 and 50
            // wide, the first two land at 70 and 30 and the third wraps to x 50.
            item.ecgr(new PointF(this.__n730366be6765811819b5cda1().Width - x - size.Width + (this.cfzn != null ? this.cfzn.bagd() : 0f), y + (this.cfzn != null ? this.cfzn.bagf() : 0f)));
        }
    }
}
