/*
 * Exports a Document to an syc target with a string, through ExportTo or ExportAs.
 */
using DraneZo;

interface IDocumentExporter
{
    void ExportTo(Document p0, syc p1, string p2);
    void ExportAs(Document p0, syc p1, string p2);
}
