/// <summary>
/// The constructor loads the items and fills the collection as part of construction.
/// </summary>
internal sealed class DocumentCollection : ContentBlock<BlockOptions>
{
    /// <param name="pdfDoc">Pdf document.</param>
    /// <param name="options">Block options.</param>
    /// <param name="is_init">Inits flag.</param>
    public DocumentCollection(DraneZo.Document pdfDoc, BlockOptions options, bool is_init)
        : base(pdfDoc, options, is_init) =>
        Populate(LoadItems());
}
