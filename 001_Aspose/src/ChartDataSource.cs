/*
 * Holds an index range, an ImageKind and a list of FlaggedValue entries for a shape, built from a
 * shape type and id and copied between objects.
 */
using Aspose.Cells;
using System.Collections.Generic;

internal sealed class ChartDataSource : CodeConverter
{
    internal int MinIndex;

    internal int MaxIndex;

    internal ImageKind Kind;

    internal List<FlaggedValue> Entries;

    /// <summary>
    /// Stores id and shapeType in base-class fields and starts Kind at ImageKind.bnui.
    /// </summary>
    internal ChartDataSource(ShapeType shapeType, int id)
    {
        boim = id;
        boil = shapeType;
        Kind = ImageKind.bnui;
    }

    internal override RangeKind BuildNode()
    {
        return RangeKind.bhfl;
    }

    /// <summary>
    /// Copies the range and kind, and rebuilds Entries item by item so the two lists are not
    /// shared. When source has no entries, the current Entries is kept. options is not read.
    /// </summary>
    internal void CopyFrom(ChartDataSource source, CopyOptions options)
    {
        MinIndex = source.MinIndex;
        MaxIndex = source.MaxIndex;
        Kind = source.Kind;
        if (source.Entries != null)
        {
            Entries = new List<FlaggedValue>();
            foreach (FlaggedValue item in source.Entries)
            {
                Entries.Add(new FlaggedValue(item.Amount, item.IsPresent));
            }
        }
    }
}
