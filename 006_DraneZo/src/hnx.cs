/// <summary>
/// Receives a PDF dictionary together with an int.
/// </summary>
internal delegate void DictionaryHandler(IPdfDictionary2 p0, int p1);
