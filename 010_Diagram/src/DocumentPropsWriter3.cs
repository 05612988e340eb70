/*
 * Fills a DocumentInfo from a diagram on reset. It sets fixed string-table texts for name, code
 * and summary, the company as label, the document language ID as priority, a note chosen by the
 * metric flag, and depth 11. It then adds one option row per page.
 */
using Aspose.Diagram;

internal sealed class DocumentPropsWriter3 : ShapeGeometryBase
{
    private Aspose.Diagram.Diagram diagram;
    private DocumentInfo info;

    internal DocumentPropsWriter3(Aspose.Diagram.Diagram diagram, DocumentInfo info)
    {
        this.diagram = diagram;
        this.info = info;
    }

    public override void Reset()
    {
        this.info.Name(StringTable.GetString2(-231420616));
        this.info.Label(this.diagram.DocumentProps.Company);
        this.info.Code(StringTable.GetString2(-231420669));
        this.info.Summary(StringTable.GetString2(-231420440));
        this.info.Priority(this.diagram.DocumentSheet.DocProps.DocLangID.Value);
        this.info.Note((this.diagram.Metric == BOOL.True) ? StringTable.GetString2(-231420467) : StringTable.GetString2(-231420418));
        this.info.Depth(11);
        for (int i = 0; i < this.diagram.Pages.Count; i++)
        {
            var pages = this.info.Options();
            // Rows number pages from 1, so the page at i = 2 is added as row 3 with its name.
            pages.acxs(new Row2(i + 1, this.diagram.Pages[i].Name));
        }
    }
}
