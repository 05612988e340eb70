/*
 * Visits a tree of report elements and writes it out as a package of resource records, then saves
 * the package to the given stream. Visit(ElementList4) is the entry point: it creates the builder,
 * the package records and one page record per item. It then visits each item with a fresh
 * XmlReportWriter and runs the embedded XSL template over it. The other Visit methods write into
 * the writer, builder and current page entry set up there, so they only work during that call. The
 * font cache and page map are shared across all pages.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

internal sealed class StylesheetWriter : IVisitor5
{
    private DocumentOptions options;
    private ReportBuilder3 builder;
    private ResourceEntry5 currentEntry;
    private XmlReportWriter writer;
    private Stream output;
    /// <summary>
    /// Ids for the tagged value and the item start at 2147483648 and rise by one per use.
    /// </summary>
    private uint nextId = 2147483648u;
    private FontCache3 fontCache = new FontCache3();
    /// <summary>
    /// Maps one-based page numbers to the record name and entry created for that page.
    /// </summary>
    private IDictionary<int, KeyValuePair<string, ResourceEntry5>> pages = new Dictionary<int, KeyValuePair<string, ResourceEntry5>>();

    public StylesheetWriter(Stream a, DocumentOptions b)
    {
        output = a;
        options = b;
    }

    public void Visit(TextStyle4 a)
    {
        writer.WriteTextRun(a, fontCache);
    }

    public void Visit(ItemGroup2 a)
    {
    }

    public void Visit(PositionedElement2 a)
    {
        writer.WritePage(a, builder, currentEntry);
    }

    public void Visit(GroupElement2 a)
    {
        writer.BeginDocument();
        foreach (IVisitorTarget c in a.GetChildren())
        {
            c.Accept(this);
        }
        writer.EndDocument();
        if (options.GetOwner() != null)
        {
            // After the document's children are written, the owner's range is set to a single
            // range starting at 1.
            options.GetOwner().SetRange(new Range(1, 0, RangeKind.Single));
        }
    }

    public void Visit(ElementList4 a)
    {
        StreamPackage package = new StreamPackage();
        builder = new ReportBuilder3(package);
        StylesTransform styles = new StylesTransform();
        styles.Initialize();

        ResourceEntry5 footer;
        builder.CreateFooterRecord(out footer);
        styles.TransformTo(footer);

        ResourceEntry5 body;
        builder.CreateBodyRecord(out body);
        EmbeddedResourceLoader2.AddSoundResource(body);

        ResourceEntry5 root;
        builder.CreateHeaderRecord(out root);

        ResourceEntry5 linked;
        builder.CreateLinkedRecord(root, out linked);
        EmbeddedResourceLoader2.AddTextResource(linked);

        ResourceEntry5 source;
        builder.CreateSourceRecord(root, out source);
        EmbeddedResourceLoader2.AddFontResource(source);

        ResourceEntry5 target;
        builder.CreateTargetRecord(root, out target);
        EmbeddedResourceLoader2.AddImageResource(target);

        XmlDocumentWriter5 c = new XmlDocumentWriter5();
        // The first item's position is written as a point, so an empty item list throws here.
        GroupElement2 d = a.GetItems()[0];
        c.WritePoint(d.GetLeft(), d.GetTop());

        ResourceEntry5 numbered;
        builder.CreateNumberedRecord(root, out numbered);
        EmbeddedResourceLoader2.AddDataResource(numbered);

        ResourceEntry5 counter;
        string counterName = builder.CreateCounterRecord(root, out counter);
        uint e2 = nextId;
        nextId++;
        c.WriteTaggedValue(e2, counterName);

        ResourceEntry5 labeled;
        string g = builder.CreateLabeledRecord(counter, out labeled);
        EmbeddedResourceLoader2.AddIconResource(labeled);

        XmlDocumentWriter4 itemWriter = new XmlDocumentWriter4();
        itemWriter.BeginDocument();
        uint h = nextId;
        nextId++;
        itemWriter.WriteItem(h, g);
        itemWriter.EndDocument();
        itemWriter.TransformTo(counter);

        builder.ReadText(numbered.GetArchivePath(), counter);

        for (int i = 0; i < a.GetItems().Count; i++)
        {
            ResourceEntry5 s;
            string name = builder.CreateIndexedRecord(root, out s);
            builder.ReadLabel(labeled.GetArchivePath(), s);
            // Keys start at 1, so item i is page i + 1; declarations look up their target pages by
            // these numbers.
            pages.Add(i + 1, new KeyValuePair<string, ResourceEntry5>(name, s));
        }

        using (Stream template = EmbeddedResourceLoader2.LoadResourceStream(XmlReportWriter.GetMimeType()))
        using (XmlReader reader = XmlReader.Create(template))
        {
            XslCompiledTransform transform = new XslCompiledTransform(false);
            transform.Load(reader);
            // Page values get ids from 256 upward: the first page uses 256, the second 257.
            uint id = 256u;
            for (int i = 0; i < a.GetItems().Count; i++)
            {
                KeyValuePair<string, ResourceEntry5> page;
                pages.TryGetValue(i + 1, out page);
                currentEntry = page.Value;
                c.WriteValue(id++, page.Key);
                // A new writer per page keeps each page's output separate before it is transformed
                // into that page's entry.
                writer = new XmlReportWriter();
                a.GetItems()[i].Accept(this);
                writer.TransformTo(transform, currentEntry);
            }
            // Fonts collected across every page are embedded once, after all pages are written.
            c.WriteEmbeddedFiles(fontCache, builder, root);
            c.WriteDocumentEnd();
        }

        c.TransformTo(root);
        builder.BuildDocument();
        TreeExporter.ExportTree(package, false);
        package.Save(output);
    }

    public void Visit(Outline2 a)
    {
        writer.WriteTextBox(a);
        foreach (TextStyle4 c in a.GetSegments())
        {
            c.Accept(this);
        }
        writer.EndGroup();
    }

    public void Visit(TextRegion a)
    {
        writer.WriteRect(a);
        foreach (Outline2 c in a.GetSegments())
        {
            c.Accept(this);
        }
        writer.EndRect();
    }

    public void Visit(FieldRun a)
    {
    }

    public void Visit(IDeclaration a)
    {
        KeyValuePair<string, ResourceEntry5> b;
        // On a miss, TryGetValue leaves the default pair, whose null Value sends control to the
        // next branch.
        pages.TryGetValue(a.Inner().GetTargetPage(), out b);
        // The original text is saved so the resolved caption only applies while this block is
        // written; it is put back afterwards.
        string c = a.Inner().GetText();
        if (b.Value != null)
        {
            a.Inner().SetText(builder.ReadCaption(b.Value.GetArchivePath(), currentEntry));
        }
        else if (a.Inner().GetKind() == default && !a.Inner().IsExternal())
        {
            a.Inner().SetText(builder.ReadCaptionStrict(a.Inner().GetText(), currentEntry));
        }
        writer.WriteBlock(a, fontCache);
        a.Inner().SetText(c);
    }
}
