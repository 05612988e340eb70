/// <summary>
/// Writer that produces text, writes to a Stream and flushes, and reports whether it is open and
/// its color. It also accepts a document handle, a culture, sized text, actions, and the adding or
/// removing of handlers.
/// </summary>
internal interface IDocumentWriter {
string GetText();
void Write(System.IO.Stream p0);
void Flush();
ColorValue4 GetColor();
void SetDocument(DocumentHandle p0);
bool IsOpen();
void SetCulture(System.Globalization.CultureInfo p0);
void WriteText(ISizedText p0);
void AddHandler(Handler3 p0);
void WriteAction(ActionResult2 p0);
void WriteAction(ActionRecord p0);
void RemoveHandler(Handler3 p0);
}
