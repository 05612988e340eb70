/// <summary>
/// Collects image entries for a workbook. AddFromWorksheets takes the images held by the
/// worksheets' cell writer and converts each ImageSource2, in source order, into an ImageEntry2
/// carrying its format, its payload and a flag marking PICT images.
/// </summary>
internal sealed class ImageEntryList : System.Collections.ArrayList
{
    internal static ImageEntry2 ToImageEntry(ImageSource2 source)
    {
        ImageEntry2 entry = new ImageEntry2();
        entry.SetValue(source.Format);
        entry.SetValue(source.GetPayload());
        entry.IsPict = (source.Format == Aspose.Cells.Drawing.ImageType.Pict);
        return entry;
    }

    internal void AddImages(ImageItemList images)
    {
        foreach (ImageSource2 source in images)
        {
            ImageEntry2 value = ImageEntryList.ToImageEntry(source);
            base.Add(value);
        }
    }

    private void AddFromWriter(CellWriter writer)
    {
        // A null writer, or an absent or empty image list, adds nothing.
        if (writer != null && writer.Images != null && writer.Images.Count != 0)
        {
            ImageItemList images = writer.Images;
            this.AddImages(images);
        }
    }

    internal void AddFromWorksheets(Aspose.Cells.WorksheetCollection worksheets)
    {
        this.AddFromWriter(worksheets.GetCellWriter());
    }

    public ImageEntryList()
    {
    }

    [System.Runtime.CompilerServices.IndexerName("Entry")]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public ImageEntry2 this[int index]
    {
        get
        {
            // The cast throws InvalidCastException for an item that is not an ImageEntry2.
            return (ImageEntry2)base[index];
        }
    }
}
