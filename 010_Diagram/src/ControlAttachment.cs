/*
 * Sends layout metrics to the controls of one shape. Render targets shape index -1, and RenderAt
 * passes a separate clone of the metrics to each of that shape's controls whose addj equals this
 * record's StringIndex().
 */
using Aspose.Diagram;

sealed class ControlAttachment : StringTableFormatter
{
    public ControlAttachment(byte[] data, int offset, ShapeTextResolver resolver)
        : base(data, offset, resolver)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override string __nbffa2e5eea744556cece8ad5()
    {
        return StringTable.GetString2(-231415076);
    }

    public override void Render(LayoutMetrics2 metrics)
    {
        this.RenderAt(-1, metrics);
    }

    public override void RenderAt(int shapeIndex, LayoutMetrics2 metrics)
    {
        Shape shape = this.Document().GetShape(shapeIndex);
        if (shape != null)
        {
            foreach (Control control in shape.afph())
            {
                if (control.addj == this.StringIndex())
                {
                    // SetBottom changes the caller's metrics object, not only the clones. Because
                    // Clone runs after it, every matching control receives Index2() as its bottom.
                    metrics.SetBottom(this.Index2());
                    control.addn((LayoutMetrics2)metrics.Clone());
                }
            }
        }
    }
}
