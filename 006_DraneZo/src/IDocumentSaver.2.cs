/// <summary>
/// Disposable saver taking DraneZo.SaveOptions, with separate calls for a plain save and a save to
/// a stream.
/// </summary>
internal interface IDocumentSaver : System.IDisposable {
void Save(DraneZo.SaveOptions p0);
void SaveToStream(DraneZo.SaveOptions p0);
}
