/// <summary>
/// Drawing entry that records its source shape and a fixed extra name when it is constructed.
/// </summary>
internal sealed class PictureEntry : DrawingEntry2
{
    internal string PrimaryText;
    
    internal string SecondaryText;
    internal PictureEntry(Aspose.Cells.Drawing.Shape c) : base(c)
    {
        this.SourceShape = c;
        this.ExtraName = StringTable.GetString(-301100573);
    }
}
