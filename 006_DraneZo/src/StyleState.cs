/// <summary>
/// Groups a pen, a brush and an ItemArgs metrics object, with a getter and setter for each. The
/// copy constructor builds a new ItemArgs from the original's metrics but keeps the original's pen
/// and brush references. The size and position accessors hold no fields of their own: each reads or
/// writes a member of the current ItemArgs, so after SetMetrics they act on the new object.
/// </summary>
internal sealed class StyleState
{

    public LineBreaker4 lineBreaker;

    public LayoutItem4 layoutItem;

    public ItemArgs itemArgs;

    public StyleState(StyleState orig) {
        this.itemArgs = new ItemArgs(orig.GetMetrics());
        this.lineBreaker = orig.GetPen();
        this.layoutItem = orig.GetBrush();
    }

    public StyleState(ItemArgs visualAppearance, LineBreaker4 annotationRectangle, LayoutItem4 annotationAppearance) {
        this.itemArgs = visualAppearance;
        this.lineBreaker = annotationRectangle;
        this.layoutItem = annotationAppearance;
    }

    public void SetWidth(int value) {
        itemArgs.X = value;
    }

    public void SetHeight(int value) {
        itemArgs.Y = value;
    }

    public int GetX() {
        return itemArgs.Height;
    }

    public int GetItemWidth() {
        return itemArgs.Width;
    }

    public int GetWidth() {
        return itemArgs.X;
    }

    public int GetHeight() {
        return itemArgs.Y;
    }

    public void SetX(int value) {
        itemArgs.Height = value;
    }

    public LayoutItem4 GetBrush() {
        return layoutItem;
    }

    public LineBreaker4 GetPen() {
        return lineBreaker;
    }

    public ItemArgs GetMetrics() {
        return itemArgs;
    }

    public void SetBrush(LayoutItem4 value) {
        layoutItem = value;
    }

    public void SetPen(LineBreaker4 value) {
        lineBreaker = value;
    }

    public void SetMetrics(ItemArgs value) {
        itemArgs = value;
    }

    public void SetItemWidth(int value) {
        itemArgs.Width = value;
    }
}
