/// <summary>
/// Splits an element into its first child, wrapped as a TaggedOperand, its second child, and an
/// optional third child.
/// </summary>
internal sealed class ResourceDescriptor
{
    private readonly TaggedOperand primary;

    private readonly AsnElement secondary;

    private readonly AsnElement tertiary;

    public ResourceDescriptor(AsnElement arrayOfPDF)
    {
        primary = new TaggedOperand(arrayOfPDF[0]);
        secondary = arrayOfPDF[1];
        // The third child is kept only when there are exactly three children; otherwise tertiary
        // stays null.
        if (arrayOfPDF.GetChildCount() == 3L)
        {
            tertiary = arrayOfPDF[2];
        }
    }

    public TaggedOperand GetPrimary()
    {
        return primary;
    }

    public AsnElement GetSecondary()
    {
        return secondary;
    }
}
