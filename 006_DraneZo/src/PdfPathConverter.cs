/*
 * Creates one PdfConverter for each input path on request by index, bound to that path. A null
 * path array counts as empty.
 */
using DraneZo.Facades;

internal sealed class PdfPathConverter : ConverterBase
{
    private readonly string[] paths;

    public PdfPathConverter(params string[] input)
        : base(input != null ? input.Length : 0)
    {
        paths = input != null ? input : new string[0];
    }

    protected override PdfConverter CreateConverter(int idx)
    {
        PdfConverter converter = new PdfConverter();
        converter.BindPdf(paths[idx]);
        return converter;
    }
}
