/// <summary>
/// Disposable engine that turns an in-memory image into text for one OcrLanguage.
/// </summary>
internal interface IOcrEngine : System.IDisposable {
    string Recognize(System.IO.MemoryStream image, DraneZo.Ocr.OcrLanguage language);
}
