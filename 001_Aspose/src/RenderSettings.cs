/// <summary>
/// Holds rendering values tied to a ShapeGeometry5 owner; the constructor sets baseSize to 36,
/// turns on the three enabled flags and fills three default offsets.
/// </summary>
internal sealed class RenderSettings
{
    [FieldFlag] private ShapeGeometry5 owner;
    internal bool hasValues;
    internal float[] values;
    internal bool useFixedScale;
    internal float baseSize;
    internal float[] primaryValues;
    internal float[] secondaryValues;
    internal int[] primaryIndices;
    internal int[] secondaryIndices;
    internal bool primaryEnabled;
    internal bool secondaryEnabled;
    internal bool tertiaryEnabled;
    internal float valueX;
    internal float valueY;
    internal float valueZ;
    internal float[] offsets;

    public RenderSettings(ShapeGeometry5 gpl)
    {
        // The other arrays stay null, and the remaining flags and floats keep their zero defaults
        // until set.
        baseSize = 36f;
        primaryEnabled = true;
        secondaryEnabled = true;
        tertiaryEnabled = true;
        offsets = new[] {3.5f, -3.5f, 25f};
        owner = gpl;
    }

    internal ShapeGeometry5 GetOwner()
    {
        return owner;
    }
}
