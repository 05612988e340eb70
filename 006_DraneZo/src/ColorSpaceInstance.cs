/// <summary>
/// Builds a measurer around fresh font metrics seeded from the segment, using maxNameLength as both
/// font size and offset, then appends one space.
/// </summary>
internal sealed class ColorSpaceInstance :
        TextMeasurer6
{
    public  ColorSpaceInstance(TextSegment3 type,
            int maxNameLength)
    {
        SetFont(new FontMetrics());
        GetFont().gskg(type.GetOffsetX(maxNameLength), type);
        SetFontSize(maxNameLength);
        SetOffset(maxNameLength);
        AppendChar(' ');
    }
}
