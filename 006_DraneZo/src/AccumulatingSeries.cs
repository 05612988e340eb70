/// <summary>
/// Collects measurable items in order, giving each one the running total of the values added before
/// it as its scale and then adding its own value to that total. The total is exposed as the miter
/// limit and copied into flatness on every add. The color accumulator widens to cover each item,
/// and ToString joins the items' text in insertion order.
/// </summary>
internal abstract class AccumulatingSeries : IGraphicsState {
    private readonly IDocumentContext2 context;
    private double flatness;
    private double miterLimit;
    private double lineWidth;
    public abstract ColorValue3 GetColor();
    private readonly ColorAccumulator extent = new ColorAccumulator();
    private System.Collections.Generic.List<IMeasurable> items = new System.Collections.Generic.List<IMeasurable>();
    protected AccumulatingSeries(IDocumentContext2 context) {
        this.context = context;
    }
    public override string ToString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (IMeasurable item in GetItems()) {
            builder.Append(item);
        }
        return builder.ToString();
    }
    /// <summary>
    /// Example: values 2 then 3 give scales 0 and 2 and a final total of 5, so a value set through
    /// SetFlatness lasts only until the next add.
    /// </summary>
    public void AddItem(IMeasurable item) {
        item.SetScale(GetMiterLimit());
        miterLimit += item.GetValue();
        flatness = miterLimit;
        extent.MaxWith(item);
        items.Add(item);
    }
    public double GetLineWidth() {
        return lineWidth;
    }
    public void SetLineWidth(double value) {
        lineWidth = value;
    }
    public double GetMiterLimit() {
        return miterLimit;
    }
    public System.Collections.Generic.List<IMeasurable> GetItems() {
        return items;
    }
    public IPoint3Source GetExtent() {
        return extent;
    }
    public double GetFlatness() {
        return flatness;
    }
    public void SetFlatness(double value) {
        flatness = value;
    }
}
