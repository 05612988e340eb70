/// <summary>
/// Disposable engine that recognizes text in a memory stream for a given OCR language.
/// </summary>
internal interface IOcrEngine : System.IDisposable
{
    string Recognize(System.IO.MemoryStream stream, DraneZo.Ocr.OcrLanguage language);
}
