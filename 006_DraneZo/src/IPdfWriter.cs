/*
 * Writes a DraneZo Document with btd options and reports the output name.
 */
using DraneZo;
internal interface IPdfWriter {
    string GetOutputName();
    void WriteDocument(Document document, btd options);
}
