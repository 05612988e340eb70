/*
 * Writes a package step by step. The constructor opens DocumentInfo.xml and adds app.xml. Each
 * BeginPage opens a YkkBgLogo element and a page content writer on a new embedder resource. Labels
 * go onto the page once per key, are gathered as page extras, and can add outline cells. EndPage
 * flushes the extras and closes the page. Finish closes DocumentInfo.xml, then writes the outline,
 * properties and attachment files and closes the embedder. Callers must use the constructor, then
 * matched BeginPage and EndPage pairs with labels and RegisterSize in between, then one call to
 * Finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class SlideBuilder
{
    private readonly StreamPackage package;

    /// <summary>
    /// Stays open for the whole document. Each page adds one element to it, and the document is
    /// ended only in Finish.
    /// </summary>
    private SafeXmlWriter infoWriter;

    /// <summary>
    /// Replaced on every BeginPage. It is null until the first page begins.
    /// </summary>
    private PageContentWriter pageWriter;

    private ResourceEmbedder embedder;

    private readonly bool extendedMode;

    /// <summary>
    /// Numbers the generated keys "Label0", "Label1" and so on across the whole document. It is
    /// never reset per page.
    /// </summary>
    private int labelCounter;

    /// <summary>
    /// Level of the last cell added. It starts at 0, so the first cell is capped at level 1.
    /// </summary>
    private int lastLevel;

    /// <summary>
    /// Starts at 1 and is raised by EndPage. It numbers the image file names and the embedder
    /// resource.
    /// </summary>
    private int pageNumber = 1;

    private readonly List<string> pageExtras = new List<string>();

    /// <summary>
    /// Never cleared, so a key that repeats on a later page writes nothing and yields an empty
    /// string.
    /// </summary>
    private readonly List<string> writtenKeys = new List<string>();

    /// <summary>
    /// Maps a "width,height" text to the image file first created for that size. Pages of the same
    /// size share one file.
    /// </summary>
    private readonly Dictionary<string, string> sizeFiles = new Dictionary<string, string>();

    private SizeF firstPageSize = SizeF.Empty;

    private List<CellInfo> cells = new List<CellInfo>();

    public SlideBuilder(StreamPackage package, bool extendedMode = false)
    {
        this.package = package;
        this.extendedMode = extendedMode;
        Initialize();
    }

    public void Finish()
    {
        ResourceEntry5 mainEntry = package.GetItems()["YkkDocument/DocumentInfo.xml"];
        // For each cached layout whose font is embedded, its key is recorded as a FontName value
        // on the DocumentInfo entry.
        foreach (KeyValuePair<string, CharMapBuilder> item in embedder.GetLayoutCache())
        {
            if (!item.Value.GetFont().IsEmbedded())
            {
                continue;
            }
            mainEntry.GetEntryIndex().SetValue("FontName", item.Key, false);
        }
        infoWriter.EndDocument();
        WriteOutline();
        // WriteProperties calls embedder.AddEntry, so it must run before embedder.Close. Tree and
        // catalog export come last, after every entry has been added.
        WriteProperties();
        WriteAttachments();
        embedder.Close();
        TreeExporter.ExportTree(package, false);
        CatalogWriter.WriteCatalog(package, false);
    }

    public void BeginPage(float width, float height)
    {
        infoWriter.StartElement("YkkBgLogo");
        // Page 2 gives "Images/ReportCase002_01.jpg.xml". This follows the same name pattern
        // RegisterSize uses for page images.
        infoWriter.WriteAttributeString("ImagePath", $"Images/ReportCase00{pageNumber}_01.jpg.xml");
        // Must come before GetCurrentResource, so the new page writer opens the stream of this
        // page's resource.
        embedder.BeginResource(pageNumber);
        pageWriter = new PageContentWriter(embedder, new AttributeWriter(embedder.GetCurrentResource().OpenStream(), true), true, extendedMode);
        pageWriter.BeginPage(pageNumber, width, height);
    }

    public void EndPage()
    {
        if (pageExtras != null && pageExtras.Count > 0)
        {
            infoWriter.StartElement("ReportCaseExtra");
            foreach (string item in pageExtras)
            {
                infoWriter.StartElement("ExtraContent");
                infoWriter.WriteAttributeString("Content", item);
                infoWriter.EndElement();
            }
            pageExtras.Clear();
            infoWriter.EndElement();
        }
        infoWriter.EndElement();
        pageWriter.ClosePage();
        pageNumber++;
    }

    public void WriteItem(LabeledPoint point)
    {
        string content = WriteLabelOnce(point.GetPrefix(), point.GetPosition());
        // The label is always written, once per key. A cell is added only when the secondary index
        // is positive and the point does not start with a marker, and its value is empty if the
        // key was already written.
        if (GetOptions().GetSecondaryIndex() > 0 && !point.StartsWithMarker())
        {
            AddEntry(GetOptions().GetSecondaryIndex(), point.GetPrefix(), content);
        }
    }

    public void WriteOverflowItem(PositionedLabel label)
    {
        int num;
        // Only labels whose order is below the primary index are handled. With labelCounter 0 the
        // key is "Label0" and the counter becomes 1. Because keys are fresh, the label is written,
        // and the cell gets level order + 1.
        if (label.GetOrder() < GetOptions().GetPrimaryIndex())
        {
            string arg = "Label{0}";
            num = labelCounter;
            labelCounter = num + 1;
            string text = string.Format(arg, num);
            string content = WriteLabelOnce(text, label.GetLocation());
            AddEntry(label.GetOrder() + 1, label.GetLabel(), content);
        }
    }

    internal void AddEntry(int num, string name, string value)
    {
        // Keeps levels from jumping more than one step deeper. With lastLevel 1, a request for
        // level 4 becomes 2. Equal or shallower levels are kept as given.
        if (num > lastLevel)
        {
            num = lastLevel + 1;
        }
        CellInfo cell = new CellInfo(num, name, value);
        cells.Add(cell);
        lastLevel = num;
    }

    private string WriteLabelOnce(string key, PointF position)
    {
        if (!writtenKeys.Contains(key))
        {
            // The alias, not the key, is written to the page, kept for the page extras and
            // returned.
            string text = embedder.GetAlias(key);
            pageWriter.WriteLabel(text, position);
            pageExtras.Add(text);
            writtenKeys.Add(key);
            return text;
        }
        return string.Empty;
    }

    public void RegisterSize(SizeF size)
    {
        // The size is captured only while on page 1. If it is called several times there, the last
        // size wins. WriteImageFile uses it in Finish.
        if (pageNumber == 1)
        {
            firstPageSize = size;
        }
        // A 595 by 842 size gives the key "595,842".
        string text = $"{size.Width},{size.Height}";
        string text2;
        if (sizeFiles.ContainsKey(text))
        {
            text2 = sizeFiles[text];
        }
        else
        {
            // The file is named after the current page. A later page with the same size reuses the
            // earlier name, such as "Images/ReportCase001_01.jpg".
            text2 = $"Images/ReportCase00{pageNumber}_01.jpg";
            sizeFiles[text] = text2;
            ResourceEntry5 entry = new ResourceEntry5(text2, "mainfile");
            package.GetItems().Add(entry);
            ContentStreamWriter5.WriteAll(new SafeXmlWriter(entry.OpenStream(), true), size, true);
        }
        // The current page resource gets an ImagePath in both branches, so this needs BeginPage to
        // have run first.
        embedder.GetCurrentResource().GetEntryIndex().SetValue("ImagePath", text2, false);
    }

    private void WriteAppFile(ResourceEntry5 owner)
    {
        ResourceEntry5 entry = new ResourceEntry5("app.xml", "mainfile");
        package.GetItems().Add(entry);
        ContentStreamWriter5.WriteHeader(new SafeXmlWriter(entry.OpenStream(), true));
        owner.GetEntryIndex().SetValue("ImagePath", entry.GetArchivePath(), false);
    }

    private void WriteImageFile(ResourceEntry5 owner)
    {
        ResourceEntry5 entry = new ResourceEntry5("ReportImage.jpg", "mainfile");
        package.GetItems().Add(entry);
        // Uses firstPageSize, which is still SizeF.Empty if RegisterSize was never called on page
        // 1.
        ContentStreamWriter5.WriteAll(new SafeXmlWriter(entry.OpenStream(), true), firstPageSize, false);
        owner.GetEntryIndex().SetValue("ImagePath", entry.GetArchivePath(), false);
    }

    /// <summary>
    /// The embedder is created first, because BeginPage, Finish and every settings accessor depend
    /// on it. The DocumentInfo document started here is left open until Finish.
    /// </summary>
    private void Initialize()
    {
        embedder = new ResourceEmbedder(package);
        ResourceEntry5 entry = new ResourceEntry5("YkkDocument/DocumentInfo.xml", "YkkDocument/YkkDocument.xsd");
        package.GetItems().Add(entry);
        infoWriter = new SafeXmlWriter(entry.OpenStream(), false);
        infoWriter.StartDocument("YkkDocumentInfo");
        infoWriter.WriteAttributeString("xmlns", "YkkDocument/YkkDocument.xsd");
        WriteAppFile(entry);
    }

    private void WriteOutline()
    {
        ResourceEntry5 entry = new ResourceEntry5("YkkDocument/Outline.xml", "YkkDocument/YkkDocument.xsd");
        package.GetItems().Add(entry);
        SafeXmlWriter writer = new SafeXmlWriter(entry.OpenStream(), false);
        writer.StartDocument("YkkOutline");
        writer.WriteAttributeString("xmlns", "YkkDocument/YkkDocument.xsd");
        writer.StartElement("OutlineItem");
        // The outline always has a single item, and it points at the first page's image name.
        writer.WriteAttributeString("RefPage", "Images/ReportCase001_01.jpg.xml");
        writer.EndElement();
        writer.EndDocument();
        package.GetStore().SetValue("YkkOutline.xmlPath", "YkkDocument/Outline.xml", false);
        WriteImageFile(entry);
    }

    private void WriteProperties()
    {
        embedder.AddEntry(LogLevel.Info, "cprt");
        ResourceEntry5 entry = new ResourceEntry5("Properties.xml", "mainfile");
        package.GetItems().Add(entry);
        DocumentInfoWriter3.WriteDocumentInfo(new SafeXmlWriter(entry.OpenStream(), false), embedder.GetOptions().GetAuthor(), embedder.GetOptions().GetDescription(), embedder.GetOptions().GetCopyright(), embedder.GetOptions().GetLicense(), embedder.GetOptions().GetUrl(), embedder.GetOptions().GetCategory(), embedder.GetOptions().GetTags(), embedder.GetOptions().GetCreated(), embedder.GetOptions().GetModified(), embedder.GetOptions().GetAccessed(), embedder.GetOptions().GetComment());
        package.GetStore().SetValue("PropertiesNcms.xmlPath", "Properties.xml", false);
    }

    private void WriteAttachments()
    {
        // When no cells were collected, no attachment file is written and DocumentInfo.xml is not
        // linked to one.
        if (cells.Count <= 0)
        {
            return;
        }
        ResourceEntry5 entry = new ResourceEntry5("YkkDocument/AttachmentInfo.xml", "YkkDocument/YkkDocument.xsd");
        package.GetItems().Add(entry);
        SafeXmlWriter writer = new SafeXmlWriter(entry.OpenStream(), false);
        writer.StartDocument("YkkAttachmentInfo");
        writer.WriteAttributeString("xmlns", "app.xml");
        writer.StartElement("ExtraLists");
        writer.StartElement("ExtraList");
        writer.WriteAttributeString("ImageName", "地図");
        foreach (CellInfo item in cells)
        {
            writer.StartElement("ExtraContent");
            writer.WriteAttributeString("PageNumber", item.GetIndex().ToString());
            writer.WriteAttributeString("Content", item.GetName());
            // ContentText is the fixed prefix also used for ImageName, followed by the cell's
            // value.
            writer.WriteAttributeString("ContentText", $"地図{item.GetValue()}");
            writer.EndElement();
        }
        writer.EndElement();
        writer.EndElement();
        writer.EndDocument();
        package.GetItems()["YkkDocument/DocumentInfo.xml"].GetEntryIndex().SetValue("ImagePath", "YkkDocument/AttachmentInfo.xml", false);
    }

    /// <summary>
    /// Returns the writer of the current or most recent page, or null before the first BeginPage.
    /// </summary>
    public PageContentWriter GetRenderer()
    {
        return pageWriter;
    }

    public RecordMetadata GetSettings()
    {
        return embedder.GetOptions();
    }

    public void SetSettings(RecordMetadata settings)
    {
        embedder.SetOptions(settings);
    }

    public TrackState GetOptions()
    {
        return embedder.GetProfileSettings();
    }

    public void SetOptions(TrackState options)
    {
        embedder.SetProfileSettings(options);
    }

    public System.Collections.Generic.IList<NamedBinding7> GetElements()
    {
        return embedder.GetPendingEntries();
    }
}
