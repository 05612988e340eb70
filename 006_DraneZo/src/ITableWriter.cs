/// <summary>
/// Exposes a run and header, body and footer PdfDictionary values, and fills sheets from pixel
/// buffers, double values, names and vector data.
/// </summary>
internal interface ITableWriter
{
    ITextRun GetRun();
    PdfDictionary GetHeader();
    PdfDictionary GetBody();
    PdfDictionary GetFooter();
    void AddImage(ITextRun image, kzy menuItem);
    void FillRow(IOwnedList sheet, IPixelBuffer buffer);
    void SetValues(IOwnedList sheet, double[] values);
    void SetNames(string[] names);
    void SetData(IOwnedList sheet, IVectorData[] data);
}
