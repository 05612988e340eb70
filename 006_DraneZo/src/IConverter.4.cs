/// <summary>
/// A contract that maps a PdfDictionary to a ConvertedValue through a single Convert call.
/// </summary>
internal interface IConverter
{
    ConvertedValue Convert(PdfDictionary dictionary);
}
