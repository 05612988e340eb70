/// <summary>
/// Maps a font property to its position in the font property list.
/// </summary>
internal sealed class FontIndexResolver : FunctionFactoryBase
{
    public override IFormat ResolveFontIndex(int propertyId, IFormat format, IFormatContext context, CallInfo callInfo)
    {
        int index = -1;

        // The id is cast to AlignmentMode so it can be matched against the named font properties.
        AlignmentMode property = (AlignmentMode)propertyId;

        switch (property)
        {
            case AlignmentMode.PR_FONT_SIZE:
                index = 0;
                break;
            case AlignmentMode.PR_FONT_FAMILY:
                index = 1;
                break;
            case AlignmentMode.PR_FONT_STYLE:
                index = 3;
                break;
            case AlignmentMode.PR_FONT_VARIANT:
                index = 4;
                break;
            case AlignmentMode.PR_FONT_WEIGHT:
                index = 5;
                break;
            // Line height takes position 2, between family (1) and style (3), so the list order
            // differs from the order of the cases.
            case AlignmentMode.PR_LINE_HEIGHT:
                index = 2;
                break;
        }

        // Reads the mapped position from the list the format returns; e.g. PR_FONT_WEIGHT reads
        // entry 5, the sixth.
        IFormat result = format.__n32f7e25a4bb89208d8280391()[index];

        return result;
    }
}
