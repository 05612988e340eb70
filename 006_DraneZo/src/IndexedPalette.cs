/// <summary>
/// Two-entry colour palette that starts with (255,255,255) followed by (0,0,0) and reports a bit
/// count of 1. The table can be replaced through Palette, and Equals compares the exact type, the
/// tables element by element and the component count.
/// </summary>
internal sealed class IndexedPalette : Palette2
{
    private ColorValue8[] colorTable = null;
    private readonly int NumberOfComponents = 1;

    #region Constructor
    public IndexedPalette()
    {
        InitializeColorSpace();
    }
    #endregion

    private void InitializeColorSpace()
    {
        // Index 0 is (255,255,255) and index 1 is (0,0,0), which fits the bit count of 1.
        this.colorTable = new ColorValue8[]{
            new ColorValue8(255,255,255),
            new ColorValue8(0,0,0)
        };
    }

    public override ColorValue8[] Palette
    {
        get { return this.colorTable; }
        // The setter stores the given array itself, so later changes to that array show up here,
        // and null is accepted.
        set { this.colorTable = value; }
    }

    public override int BitCount()
    {
        return this.NumberOfComponents;
    }

    public override object CreateClone()
    {
        ItemSequence4 copy = new QuadCodec();
        CopyItemsTo(copy);
        return copy;
    }

    public override bool Equals(object obj)
    {
        if (object.ReferenceEquals(this, obj))
            return true;

        if (obj == null || this.GetType() != obj.GetType())
            return false;
        IndexedPalette other = (IndexedPalette)obj;
        // Colour tables are compared element by element, so palettes holding the same colours in
        // the same order are equal.
        if (!(this.colorTable == other.colorTable || (this.colorTable != null && other.colorTable != null && System.Linq.Enumerable.SequenceEqual(this.colorTable, other.colorTable))) ||
            this.NumberOfComponents != other.NumberOfComponents)
            return false;

        return true;
    }
}
