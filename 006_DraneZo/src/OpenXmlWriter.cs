/// <summary>
/// Converts a package stream into an Open XML package. ConvertStream opens the input as a
/// PackageArchive, loads it into a Document8 and hands it to WriteOpenXmlPackage. That method
/// switches the shared NamespaceRegistry to OpenXml and writes the document, a content item, a
/// drawing section, settings and the fixed property, theme and relationship parts into a
/// ResourcePack. It then completes the export, seals the pack and copies it to the output stream.
/// </summary>
internal sealed class OpenXmlWriter {
    internal static void ConvertStream(System.IO.Stream a, System.IO.Stream b) {
        PackageArchive c = new PackageArchive();
        c.Open(a);
        Document8 d = new Document8();
        d.Load(c);
        WriteOpenXmlPackage(d, b);
    }

	internal static void WriteOpenXmlPackage(Document8 a, System.IO.Stream b) {
		NamespaceRegistry.Instance().SetKind(NamespaceRegistry.NamespacesType.OpenXml);
		PackageWriter c;
		ResourcePack d = new ResourcePack();
		c = new PackageWriter(d);
		ContentItem3 e;
		ExportSectionBuilder f;
		ChannelSetup g;
		DocumentSerializer h = new DocumentSerializer();
		h.GetSettings().SetEnabled(true);
		c.WriteDocument(a);
		e = new ContentItem3();
		e.Populate(a);
		c.AddItem(e);
		f = new ExportSectionBuilder();
		f.Build(a);
		c.AddDrawing(f);
		g = new ChannelSetup();
		g.Initialize(a, c);
		c.AddSettings(g);
		c.WriteAppProperties();
		c.WriteThemePart();
		c.WriteUserInfo();
		c.WriteSummaryInfo(a.GetSummaryInfo());
		c.WriteRelationships();
		a.CompleteExport();
		ResourcePackHelper.Seal(d, false);
		d.WriteTo(b);
	}
}
