/*
 * Formatted value record that pushes layout metrics into the matching controls of a shape. WriteTo
 * delegates to WriteToIndex with index -1, which looks up the shape. Each control whose addj
 * equals this record's string index receives its own copy of the metrics after the bottom is set
 * to the column index.
 */
using Aspose.Diagram;
using Aspose.Diagram.Saving;

internal sealed class ControlMapper : FormattedValueBase

{
    public ControlMapper(byte[] data, int offset, ShapeTextResolver resolver)
        : base(data, offset, resolver)
    {
    }

    public ControlMapper(int first, int second, int third, ShapeTextResolver resolver, System.Collections.Specialized.StringCollection strings)
        : base(first, second, third, resolver, strings)
    {
    }


    [System.Runtime.CompilerServices.SpecialName]
    protected override string FormatTemplate()
    {
        // Template string the base class uses for this record type.
        return StringTable.GetString2(-231415076);
    }

    public override void WriteTo(LayoutMetrics2 metrics)
    {
        WriteToIndex(-1, metrics);
    }

    public override void WriteToIndex(int index, LayoutMetrics2 metrics)
    {
        // When GetShape returns null, nothing is written.
        Shape shape = GetDocument().GetShape(index);
        if (shape != null)
        {
            foreach (Control control in shape.afph())
            {
                if (control.addj == GetStringIndex())
                {
                    // Changes the caller's metrics object before cloning, so the new bottom stays
                    // visible to the caller after the call.
                    metrics.SetBottom(GetColumnIndex());
                    // Each matching control gets a separate clone, so later changes to metrics or
                    // to another control's copy do not reach it.
                    control.addn((LayoutMetrics2)metrics.Clone());
                }
            }

        }
    }
}
