internal partial class FrameWriter2
{
    /// <summary>
    /// A format with an empty name returns at once, so nothing is written and the name stack is
    /// left unchanged.
    /// </summary>
    public void WriteSection(TextFormat format, DocWriter writer, bool flag)
    {
        if (format.GetName().Length == 0)
            return;
        writer.GetDocument().GetNameStack().Push(format.GetName());
        SizedItemList items;
        WriteSection(format, writer, flag, out items);
        // The name just pushed, read back from the top of the stack, labels the items, and the
        // last argument is true only when the output format is DocX.
        writer.GetDocument().GetOutput().WriteItems(items, writer.GetDocument().GetNameStack().Peek(), writer.GetDocument().GetOptions().GetFormat() == Aspose.Doc.wordcore.DocFormat.DocX);
    }

    private float width;
}
