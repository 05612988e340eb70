/// <summary>
/// A visitor that replays a diagram tree into a DiagramExporter, which writes into the
/// PackageReader2 model created in the constructor and returned by GetModel. For pages, drawings
/// and geometry, Visit and Leave pair up. A page start registers width, height and size, and its
/// Leave finishes the page. Drawings and geometry open a shape-writer scope that the matching Leave
/// closes with ppk or ppl. Embedded images are first converted with the walker's own render
/// settings and the page-settings flag, and a null result is not written. Flush writes the whole
/// document, GetResults returns the exporter's layers, and the pending name is only stored and
/// returned.
/// </summary>
internal sealed class DiagramWalker : NodeVisitor {
    private readonly PackageReader2 package;
    private readonly DiagramExporter exporter;
    private string pendingName;
    private readonly RenderSettings renderSettings = new RenderSettings();

    public DiagramWalker(RecordInfo info, PositionState position) {
        package = new PackageReader2();
        exporter = new DiagramExporter(package);
        exporter.SetDocumentInfo(info);
        exporter.SetPageSettings(position);
    }

    public void Accept(GeometrySegment segment) {
        segment.Apply(this);
    }

    public void Flush() {
        exporter.WriteDocument();
    }

    public override void Visit(PageSetup page) {
        exporter.StartPage(page.GetWidth(), page.GetHeight());
        exporter.RegisterPageSize(page.GetSize());
    }

    public override void Leave(PageSetup page) {
        exporter.FinishPage();
    }

    public override void Visit(Drawing2 drawing) {
        exporter.GetShapeWriter().ppj(drawing);
    }

    public override void Leave(Drawing2 drawing) {
        exporter.GetShapeWriter().ppk();
    }

    public override void Visit(TextShape text) {
        exporter.GetShapeWriter().ppj(text, false);
    }

    public override void Visit(ShapeGeometry geometry) {
        exporter.GetShapeWriter().ppj(geometry);
    }

    public override void Leave(ShapeGeometry geometry) {
        exporter.GetShapeWriter().ppl();
    }

    public override void Visit(EmbeddedImage image) {
        image = image.ConvertImage(this, renderSettings, false, exporter.GetPageSettings().IsFlagged(), false, (Aspose.Diagram.IWarningCallback)null);
        if (image != null) {
            exporter.GetShapeWriter().ppj(image);
        }
    }

    public override void Enter(cbz node) {
        exporter.WriteNode(node);
    }

    public override void Enter(ControlPoint2 point) {
        exporter.WriteChildren(point);
    }

    public PackageReader2 GetModel() {
        return package;
    }

    public string GetPendingName() {
        return pendingName;
    }

    public void SetPendingName(string name) {
        pendingName = name;
    }

    public System.Collections.ArrayList GetResults() {
        return exporter.GetLayers();
    }
}
