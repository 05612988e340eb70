/*
 * Turns each page of a diagram, in page order, into a ShapeContext, fills it through a
 * ShapeCollector, and registers it with the document context's observer.
 */
using System.Drawing;
using Aspose.Diagram;

internal sealed class PageWriter : ShapeGeometryBase {
    private Diagram diagram;

    private DocumentContext context;

    public PageWriter(Diagram diagram, DocumentContext context) {
        this.diagram = diagram;
        this.context = context;
    }

    public override void Reset() {
        foreach (Page page in this.diagram.Pages) {
            this.WritePage(page);
        }
    }

    private void WritePage(Page page) {
        ShapeContext shapeContext = new ShapeContext(this.context);
        // The glyph looked up by the page's NameU must be set first, because the center transform
        // below is taken from that glyph.
        shapeContext.Glyph(this.context.GetLinks().qgw()[page.NameU]);
        shapeContext.Text(page.NameU);
        shapeContext.Scale(page.ViewScale);
        PointF center = new PointF((float) page.ViewCenterX, (float) page.ViewCenterY);
        PointF transformed = shapeContext.Glyph().ioy().yme(center);
        // The transformed center is truncated to int, so 12.9 becomes 12 and -12.9 becomes -12.
        shapeContext.Width((int) transformed.X);
        shapeContext.Height((int) transformed.Y);
        shapeContext.Fill((aio) 50);
        shapeContext.Outline((ctj) 81);
        shapeContext.Shadow((j) 44);
        shapeContext.Border((boe) page.PageSheet.PageProps.DrawingScale.Ufe.Unit);
        // ShapeCollector runs on the context before AddAndGetIndex is called, and the returned
        // index is discarded.
        new ShapeCollector(page, shapeContext).Reset();
        this.context.GetObserver().AddAndGetIndex(shapeContext);
    }
}
