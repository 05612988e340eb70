/*
 * Holds two CellColor2 formats and copies them from another instance.
 */
using Aspose.Cells;

internal sealed class PairedRangeData
{
    internal CellColor2 PrimaryFormat;
    internal CellColor2 SecondaryFormat;

    public PairedRangeData()
    {
    }

    internal void CopyFrom(PairedRangeData source, CopyOptions options)
    {
        // Each format is rebuilt with the source's tint setting, then filled by
        // CellColor2.CopyFrom; a null source format leaves this instance's current value
        // untouched.
        if (source.PrimaryFormat != null)
        {
            this.PrimaryFormat = new CellColor2(source.PrimaryFormat.IsTintEnabled());
            this.PrimaryFormat.CopyFrom(source.PrimaryFormat, options);
        }
        if (source.SecondaryFormat != null)
        {
            this.SecondaryFormat = new CellColor2(source.SecondaryFormat.IsTintEnabled());
            this.SecondaryFormat.CopyFrom(source.SecondaryFormat, options);
        }
    }
}
