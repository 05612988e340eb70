/*
 * A StringTableFormatter named "FillMap" that passes layout on to matching User rows: WriteToIndex
 * takes the shape at index i, and for each User whose agcw equals StringIndex() it sets the bottom
 * to Index2() and hands that user a clone; WriteTo uses index -1.
 */
using Aspose.Diagram;

internal sealed class UserSectionWriter
    : StringTableFormatter
{
    public UserSectionWriter(byte[] buf, int pos, ShapeTextResolver parent)
        : base(buf, pos, parent)
    { }

    [System.Runtime.CompilerServices.SpecialName]
    protected override string __nbffa2e5eea744556cece8ad5()
    {
        return "FillMap";
    }

    public override void WriteTo(LayoutMetrics2 context)
    {
        WriteToIndex(-1, context);
    }

    public override void WriteToIndex(int i, LayoutMetrics2 context)
    {
        Shape shape = Document().GetShape(i);
        if (shape != null)
        {
            foreach (User user in shape.afpc())
            {
                if (user.agcw == StringIndex())
                {
                    // SetBottom alters the caller's context itself; only the clone taken after it
                    // goes to the user.
                    context.SetBottom(Index2());
                    user.agda((LayoutMetrics2)context.Clone());
                }
            }
        }
    }
}
