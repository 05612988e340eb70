/// <summary>
/// Builds a package of XML parts page by page. The constructor creates the main document part and
/// leaves its root element open; each BeginPage and EndPage pair writes one sequentially named page
/// element into it and opens a page writer, while EnsurePageForSize links a shared format part for
/// each distinct page size. FinalizeExport, called once after the last page, adds type references,
/// closes the main document, and writes the sequence, metadata and outline parts before completing
/// resources and building the package tree. Page labels and outline items are buffered in lists
/// until written.
/// </summary>
internal sealed class ReportExporter2 {
    private readonly PackageArchive package;
    private XmlDocumentWriter2 documentWriter;
    private ReportPageWriter pageWriter;
    private ResourceEmitter resourceEmitter;
    /// <summary>
    /// Level of the last accepted outline item, starting at 0; it caps the level of the next one.
    /// </summary>
    private int lastOutlineLevel;
    /// <summary>
    /// Starts at 1 and is advanced by EndPage; it names page elements, version resources and new
    /// format parts.
    /// </summary>
    private int pageNumber = 1;
    /// <summary>
    /// Labels written on the current page, emitted and cleared by EndPage.
    /// </summary>
    private readonly System.Collections.Generic.List<string> pageLabels = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Names already labelled anywhere in the export; never cleared, so each name labels at most
    /// one page.
    /// </summary>
    private readonly System.Collections.Generic.List<string> usedNames = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Maps a formatted width and height key to the path of its format part, so pages of equal size
    /// share one part.
    /// </summary>
    private readonly System.Collections.Hashtable pageSizeCache = new System.Collections.Hashtable();
    /// <summary>
    /// Stays Empty unless EnsurePageForSize runs while pageNumber is 1.
    /// </summary>
    private System.Drawing.SizeF firstPageSize = System.Drawing.SizeF.Empty;
    private System.Collections.Generic.List<ItemRecord3> outlineItems = new System.Collections.Generic.List<ItemRecord3>();

    public ReportExporter2(IGraphicsContext context, PackageArchive archive) {
        package = archive;
        Initialize(context);
    }

    public void FinalizeExport() {
        ContentFile documentFile = package.GetEntries()[StringDecoder2.DecodeString(1580251377)];
        foreach (System.Collections.Generic.KeyValuePair<string, ICodeTable> entry in resourceEmitter.GetTypeCache()) {
            // Type tables without entries get no reference from the main document part.
            if (!entry.Value.HasEntries()) {
                continue;
            }

            documentFile.GetIndex().AddReference(StringDecoder2.DecodeString(1580251311), entry.Key, false);
        }

        // The main document is closed before the remaining parts are written; WriteOutline later
        // adds only an index reference to it, not content.
        documentWriter.EndDocument();
        WriteSequence();
        WriteMetadataPart();
        WriteOutline();
        resourceEmitter.Complete();
        FileTreeBuilder.BuildTree(package, false);
        NodeWriter.WriteSection(package, false);
    }

    public void BeginPage(float width, float height) {
        documentWriter.StartElement(StringDecoder2.DecodeString(1580252012));
        documentWriter.WriteAttribute(StringDecoder2.DecodeString(1580252030), string.Format(StringDecoder2.DecodeString(1580251917), pageNumber));
        resourceEmitter.BeginVersionResource(pageNumber);
        // A new page writer over the manifest resource's content stream replaces the previous
        // page's writer.
        pageWriter = new ReportPageWriter(resourceEmitter, new CharacterListFilter(resourceEmitter.GetManifestResource().GetContentStream(), true), true);
        pageWriter.WritePageHeader(pageNumber, width, height);
    }

    public void EndPage() {
        // The labels container is written only when the page received labels, inside the page
        // element before it is closed.
        if (pageLabels != null && pageLabels.Count > 0) {
            documentWriter.StartElement(StringDecoder2.DecodeString(1580251931));
            foreach (string label in pageLabels) {
                documentWriter.StartElement(StringDecoder2.DecodeString(1580251961));
                documentWriter.WriteAttribute(StringDecoder2.DecodeString(1580722739), label);
                documentWriter.EndElement();
            }

            pageLabels.Clear();
            documentWriter.EndElement();
        }

        // Closes the page element opened by BeginPage.
        documentWriter.EndElement();
        pageWriter.WriteSectionEnd();
        pageNumber++;
    }

    internal void AddOutlineItem(int level, string name, string target) {
        // A level may rise by at most one step, e.g. after a level 1 item a requested 4 is stored
        // as 2; lower or equal levels are kept as given.
        if (level > lastOutlineLevel) {
            level = lastOutlineLevel + 1;
        }

        ItemRecord3 item = new ItemRecord3(level, name, target);
        outlineItems.Add(item);
        lastOutlineLevel = level;
    }

    /// <summary>
    /// The first use of a name writes the label and queues it for the page's list; a repeated name
    /// writes nothing and returns an empty string.
    /// </summary>
    private string AddPageLabel(string name, System.Drawing.PointF location) {
        if (!usedNames.Contains(name)) {
            string label = resourceEmitter.GetIndexedName(name);
            pageWriter.WriteLabel(label, location);
            pageLabels.Add(label);
            usedNames.Add(name);
            return label;
        }

        return string.Empty;
    }

    public void EnsurePageForSize(System.Drawing.SizeF size) {
        // Every call made while on page 1 overwrites the size, so the last one on that page wins.
        if (pageNumber == 1) {
            firstPageSize = size;
        }

        string key = string.Format(StringDecoder2.DecodeString(1580699451), size.Width, size.Height);
        string path = (string)pageSizeCache[key];
        if (path == null) {
            // A new part is named after the current page, e.g. sizes A, B, A on pages 1, 2, 3
            // create parts for pages 1 and 2, and page 3 reuses page 1's part.
            path = string.Format(StringDecoder2.DecodeString(1580252104), pageNumber);
            pageSizeCache[key] = path;
            ContentFile file = new ContentFile(path, StringDecoder2.DecodeString(1580252157));
            package.GetEntries().Add(file);
            ReportFormatter.Format(new XmlDocumentWriter2(file.GetContentStream(), true), size, true);
        }

        // The reference is added on every call, whether the part was just created or came from the
        // cache.
        resourceEmitter.GetManifestResource().GetIndex().AddReference(StringDecoder2.DecodeString(1580252079), path, false);
    }

    private void AttachDocumentFormat(ContentFile target) {
        ContentFile file = new ContentFile(StringDecoder2.DecodeString(1580251728), StringDecoder2.DecodeString(1580252157));
        package.GetEntries().Add(file);
        ReportFormatter.FormatDefault(new XmlDocumentWriter2(file.GetContentStream(), true));
        target.GetIndex().AddReference(StringDecoder2.DecodeString(1580252079), file.GetSourcePath(), false);
    }

    private void AttachSequenceFormat(ContentFile target) {
        ContentFile file = new ContentFile(StringDecoder2.DecodeString(1580251762), StringDecoder2.DecodeString(1580252157));
        package.GetEntries().Add(file);
        // The sequence format uses the first page's size rather than a default layout.
        ReportFormatter.Format(new XmlDocumentWriter2(file.GetContentStream(), true), firstPageSize, false);
        target.GetIndex().AddReference(StringDecoder2.DecodeString(1580252079), file.GetSourcePath(), false);
    }

    private void Initialize(IGraphicsContext context) {
        // The resource emitter is created first because AttachDocumentFormat and every later page
        // rely on it and on the package.
        resourceEmitter = new ResourceEmitter(context, package);
        ContentFile documentFile = new ContentFile(StringDecoder2.DecodeString(1580251377), StringDecoder2.DecodeString(1580251671));
        package.GetEntries().Add(documentFile);
        documentWriter = new XmlDocumentWriter2(documentFile.GetContentStream(), false);
        // The root element stays open until FinalizeExport calls EndDocument, with page elements
        // written inside it.
        documentWriter.WriteDocumentStart(StringDecoder2.DecodeString(1580251868));
        documentWriter.WriteAttribute(StringDecoder2.DecodeString(1580712287), StringDecoder2.DecodeString(1580251880));
        AttachDocumentFormat(documentFile);
    }

    private void WriteSequence() {
        ContentFile sequenceFile = new ContentFile(StringDecoder2.DecodeString(1580251801), StringDecoder2.DecodeString(1580251834));
        package.GetEntries().Add(sequenceFile);
        XmlDocumentWriter2 writer = new XmlDocumentWriter2(sequenceFile.GetContentStream(), false);
        writer.WriteDocumentStart(StringDecoder2.DecodeString(1580238203));
        writer.WriteAttribute(StringDecoder2.DecodeString(1580712287), StringDecoder2.DecodeString(1580251880));
        writer.StartElement(StringDecoder2.DecodeString(1580238111));
        writer.WriteAttribute(StringDecoder2.DecodeString(1580252030), StringDecoder2.DecodeString(1580238119));
        writer.EndElement();
        writer.EndDocument();
        package.GetRootStore().AddReference(StringDecoder2.DecodeString(1580238274), StringDecoder2.DecodeString(1580251801), false);
        AttachSequenceFormat(sequenceFile);
    }

    private void WriteMetadataPart() {
        ContentFile metadataFile = new ContentFile(StringDecoder2.DecodeString(1580714441), StringDecoder2.DecodeString(1580714448));
        package.GetEntries().Add(metadataFile);
        // Every metadata field comes from the emitter's current mappings, so SetPageSettings must
        // run before FinalizeExport to take effect.
        MetadataWriter4.WriteMetadata(new XmlDocumentWriter2(metadataFile.GetContentStream(), false), resourceEmitter.GetMappings().GetArtist(), resourceEmitter.GetMappings().GetAlbum(), resourceEmitter.GetMappings().GetComposer(), resourceEmitter.GetMappings().GetPublisher(), resourceEmitter.GetMappings().GetCopyright(), resourceEmitter.GetMappings().GetComment(), resourceEmitter.GetMappings().GetLanguage(), resourceEmitter.GetMappings().GetCreatedAt(), resourceEmitter.GetMappings().GetUpdatedAt(), resourceEmitter.GetMappings().GetPublishedAt(), resourceEmitter.GetMappings().GetIsrc());
        package.GetRootStore().AddReference(StringDecoder2.DecodeString(1580714387), StringDecoder2.DecodeString(1580714441), false);
    }

    private void WriteOutline() {
        // With no outline items, neither the outline part nor its reference from the main document
        // is created.
        if (outlineItems.Count <= 0) {
            return;
        }
        ContentFile outlineFile = new ContentFile(StringDecoder2.DecodeString(1580238239), StringDecoder2.DecodeString(1580237902));
        package.GetEntries().Add(outlineFile);
        XmlDocumentWriter2 writer = new XmlDocumentWriter2(outlineFile.GetContentStream(), false);
        writer.WriteDocumentStart(StringDecoder2.DecodeString(1580237939));
        writer.WriteAttribute(StringDecoder2.DecodeString(1580712287), StringDecoder2.DecodeString(1580237851));
        writer.StartElement(StringDecoder2.DecodeString(1580238042));
        writer.StartElement(StringDecoder2.DecodeString(1580238074));
        writer.WriteAttribute(StringDecoder2.DecodeString(1580670569), StringDecoder2.DecodeString(1580696624));
        foreach (ItemRecord3 item in outlineItems) {
            writer.StartElement(StringDecoder2.DecodeString(1580237952));
            writer.WriteAttribute(StringDecoder2.DecodeString(1580237997), item.GetId().ToString());
            writer.WriteAttribute(StringDecoder2.DecodeString(1580487018), item.GetName());
            // Each item's tag is formatted into the target attribute.
            writer.WriteAttribute(StringDecoder2.DecodeString(1580238014), string.Format(StringDecoder2.DecodeString(1580238666), item.GetTag()));
            writer.EndElement();
        }

        writer.EndElement();
        writer.EndElement();
        writer.EndDocument();
        package.GetEntries()[StringDecoder2.DecodeString(1580251377)].GetIndex().AddReference(StringDecoder2.DecodeString(1580237851), StringDecoder2.DecodeString(1580238239), false);
    }

    /// <summary>
    /// Null until the first BeginPage, then the writer of the most recent page.
    /// </summary>
    internal ReportPageWriter GetPageRenderer() {
        return pageWriter;
    }

    /// <summary>
    /// Page settings and the style sheet are held by the resource emitter; these accessors only
    /// forward to it.
    /// </summary>
    internal RecordMetadata2 GetPageSettings() {
        return resourceEmitter.GetMappings();
    }

    internal void SetPageSettings(RecordMetadata2 settings) {
        resourceEmitter.SetMappings(settings);
    }

    internal DataModel GetStyleSheet() {
        return resourceEmitter.GetResourceMap();
    }

    internal void SetStyleSheet(DataModel styleSheet) {
        resourceEmitter.SetResourceMap(styleSheet);
    }
}
