/// <summary>
/// A ProcessorBase adding nothing, passing its context and document straight to the base.
/// </summary>
internal class TextSheetWriter
    : ProcessorBase
{
    public TextSheetWriter(ParentContext xmlData, DisposableBase document)
        : base(xmlData, document)
    { }
}
