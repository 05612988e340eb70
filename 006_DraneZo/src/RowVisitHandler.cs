/// <summary>
/// Callback that receives a PdfDictionary together with its int index.
/// </summary>
internal delegate void RowVisitHandler(PdfDictionary dictionary, int index);
