/// <summary>
/// Supplies one PDF converter per input stream, by index. Null inputs give a count of 0 and an
/// empty array, so the base reports no items.
/// </summary>
internal sealed class StreamPdfConverterFactory : ConverterPageEnumerator {
    private readonly System.IO.Stream[] streams;

    public StreamPdfConverterFactory(params System.IO.Stream[] inputs) : base(inputs != null ? inputs.Length : 0) {
        streams = inputs ?? System.Array.Empty<System.IO.Stream>();
    }

    protected override DraneZo.Facades.PdfConverter CreateConverter(int index) {
        var pdfConverter = new DraneZo.Facades.PdfConverter();

        // Each call creates a new converter bound to the caller's stream; the index must be below
        // the count passed to the base.
        pdfConverter.BindPdf(streams[index]);

        return pdfConverter;
    }
}
