/// <summary>
/// Stores a width, a height, two indexes and an optional fill, and turns them into a
/// TextRangeProperty in CreateShape. CreateShape passes width, height, destination index and source
/// index in that order with the fixed arguments 1 and true, then hands over the fill. The fill
/// stays null until SetFill is called, and the public fields can be changed directly before
/// CreateShape.
/// </summary>
internal class Bounds
{

    private LayoutHost fill;

    public int sourceIndex;

    public int destinationIndex;

    public int width;

    public int height;

    public Bounds(int Width, int Height, int DstX, int SrcX) {
        this.width = Width;
        this.height = Height;
        this.destinationIndex = DstX;
        this.sourceIndex = SrcX;
    }

    public virtual LayoutHost GetFill() {
        return fill;
    }

    public virtual int GetHeight() {
        return sourceIndex;
    }

    public virtual int GetDestinationIndex() {
        return destinationIndex;
    }

    public virtual TextRangeProperty CreateShape() {
        TextRangeProperty __result = new TextRangeProperty(width, 
                              height,
                              destinationIndex,
                              sourceIndex,
                              1, true);
        __result.__n3e2cbeaa7ce70af80673718a(GetFill());

        return __result;
    }

    public virtual void SetFill(LayoutHost value) {
        fill = value;
    }
}
