/// <summary>
/// Adapter over mmm&lt;thd&gt; whose constructor passes dgrw's result into dgrx.
/// </summary>
internal sealed class PdfDocumentAdapter : mmm<thd>
{
    public PdfDocumentAdapter(DraneZo.Document xpsDocument, thd definition, bool hasAnimation) : base(xpsDocument, definition, hasAnimation)
    {
        this.dgrx(this.dgrw());
    }
}
