/// <summary>
/// Typed list of text paragraphs offering index reads and an append that reports the new item's
/// position; Name and IsDirty are plain fields this class never reads.
/// </summary>
internal sealed class FontTarget : Aspose.Cells.CollectionBase<Aspose.Cells.Drawing.Texts.TextParagraph> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string Name;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool IsDirty;

    public FontTarget() {
    }    

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Aspose.Cells.Drawing.Texts.TextParagraph this[int index] {
        get {
            return InnerList[index];
        }
    }

    /// <summary>
    /// Returns the zero-based index of the new entry, e.g. 0 for the first paragraph added.
    /// </summary>
    internal int AddParagraph(Aspose.Cells.Drawing.Texts.TextParagraph paragraph) {
        InnerList.Add(paragraph);
        return InnerList.Count - 1;
    }
}
