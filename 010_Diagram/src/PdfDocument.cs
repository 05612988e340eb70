/*
 * Writes a document to a stream in a fixed order. Construction validates the settings, writes an
 * opening line, and copies metadata into both documentInfo and properties. Pages are then produced
 * by strictly alternating BeginPage and EndPage calls. The first page also creates the encryption
 * record and signature field when those are enabled. Save writes the broadcaster, properties,
 * window and table, then the trailer. It then optionally signs the finished stream. The document
 * ID is a hash of documentInfo values, computed once and cached.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;

internal sealed class PdfDocument
{
    /// <summary>
    /// Set at the end of Save; later Save calls return at once, so the trailer is never written
    /// twice.
    /// </summary>
    private bool isSaved;
    private StringTableWriter writer;
    /// <summary>
    /// True only when the document created the stream from a path; only then does Save call the
    /// writer's parameterless mot(), while caller-supplied and in-memory streams skip it.
    /// </summary>
    private bool ownsStream;
    /// <summary>
    /// Cache for GetDocumentId; null until the ID is first computed.
    /// </summary>
    private byte[] documentId;
    private DocumentProperties2 properties;
    private DrawingWindowWriter window;
    /// <summary>
    /// Null whenever no page is open; BeginPage and EndPage use this to force strict alternation.
    /// </summary>
    private PageContentWriter currentPage;
    private BlockContext context;
    private ContainerNode2 headings;
    private EventBroadcaster broadcaster;
    private PrologWriter prolog;
    private EmbeddedResource embeddedResource;
    private EncryptionRecord encryptionRecord;
    /// <summary>
    /// Created only by AddSignatureField on the first page when a certificate is configured; Save
    /// signs only when it is non-null.
    /// </summary>
    private ShapeWriter2 signatureShape;
    private RecordInfo documentInfo = new RecordInfo();

    public PdfDocument(string path, SaveContext settings)
    {
        // The path must be non-empty before any file is created; if Initialize throws, the new
        // file stream is disposed and the exception rethrown.
        DataConversionHelper.RequireNonEmpty(path, StringTable.GetString2(-231354430));
        Stream output = File.Create(path);
        try
        {
            this.Initialize(output, settings, true);
        }
        catch
        {
            output.Dispose();
            throw;
        }
    }

    public PdfDocument(Stream output, SaveContext settings)
    {
        this.Initialize(output, settings, false);
    }

    /// <summary>
    /// Writes into a new MemoryStream that the document does not own, so after Save the bytes
    /// remain reachable through GetOutputStream.
    /// </summary>
    public PdfDocument(SaveContext settings) : this(new MemoryStream(), settings)
    {
    }

    public void Save()
    {
        if (this.isSaved)
        {
            return;
        }
        // These objects are written before WriteTable, whose returned offset WriteTrailer emits as
        // its last value.
        this.broadcaster.Dispatch(this.writer);
        this.properties.Write(this.writer);
        this.window.Write(this.writer);
        int tableOffset = this.writer.WriteTable();
        this.WriteTrailer(tableOffset);
        this.writer.mov(StringTable.GetString2(-231354415));
        // Signing runs after the trailer and closing line have been written, on the output stream,
        // using the certificate and policy from the signing settings.
        if (this.signatureShape != null)
        {
            SignatureEmbedder.EmbedSignedPayload(this.GetOutputStream(), this.signatureShape.GetPropsWriter().vxg(), this.context.sxj().PageSetup().GetCertificate(), this.context.sxj().PageSetup().GetPolicy());
        }
        if (this.ownsStream)
        {
            this.writer.mot();
        }
        this.isSaved = true;
    }

    public void BeginPage(float width, float height)
    {
        // Calling BeginPage again without EndPage throws.
        if (this.currentPage != null)
        {
            throw new InvalidOperationException(StringTable.GetString2(-231354459));
        }
        this.currentPage = new PageContentWriter(this.context, width, height);
        // The page is added to the list before the two calls below, so their ItemCount() == 1
        // checks pass only on the first page: the first BeginPage gives count 1 and both run,
        // while the second gives count 2 and both return early.
        this.window.GetGridSettings().AddItem(this.currentPage.vxh());
        this.WriteEncryptionRecord();
        this.AddSignatureField();
    }

    public void BeginPageSize(SizeF size)
    {
        this.BeginPage(size.Width, size.Height);
    }

    public void EndPage()
    {
        if (this.currentPage == null)
        {
            throw new InvalidOperationException(StringTable.GetString2(-231354777));
        }
        // The pending layer is flushed before the page writes itself; clearing currentPage
        // afterwards lets BeginPage run again.
        this.currentPage.FlushLayer();
        this.currentPage.Write(this.writer);
        this.currentPage = null;
    }

    private void WriteEncryptionRecord()
    {
        if (!this.context.sxj().HasEncryption())
        {
            return;
        }
        if (this.window.GetGridSettings().ItemCount() != 1)
        {
            return;
        }
        // The record takes the document ID, which fixes the ID from the documentInfo values
        // present when the first page begins.
        this.encryptionRecord = new EncryptionRecord(this.context, this.GetDocumentId());
        this.encryptionRecord.Write(this.writer);
    }

    private void AddSignatureField()
    {
        SigningInfo signing = this.context.sxj().PageSetup();
        if (signing == null || signing.GetCertificate() == null)
        {
            return;
        }
        // Same first-page rule as WriteEncryptionRecord, so at most one signature field exists.
        if (this.window.GetGridSettings().ItemCount() != 1)
        {
            return;
        }
        this.signatureShape = new ShapeWriter2(this.GetContext(), RectangleF.Empty, this.currentPage);
        this.currentPage.QueueRefTarget(this.signatureShape);
        // The value is a 32,000-character run of '0'. It gives the field a fixed-size value that
        // is already written when Save passes the stream to SignatureEmbedder.
        this.signatureShape.GetPropsWriter().ekh(new string('0', 32000));
        this.signatureShape.GetPropsWriter().ejz(StringTable.GetString2(-231354803));
        this.signatureShape.GetPropsWriter().eka(StringTable.GetString2(-231354785));
        this.signatureShape.GetPropsWriter().ekb(StringTable.GetString2(-231354843));
        this.signatureShape.GetPropsWriter().ekf(signing.GetCertificate().GetNameInfo(X509NameType.SimpleName, false));
        this.signatureShape.GetPropsWriter().ekc(signing.GetCertificate().GetNameInfo(X509NameType.EmailName, false));
        this.signatureShape.GetPropsWriter().eke(signing.GetSignerContact());
        this.signatureShape.GetPropsWriter().ekd(signing.GetSignerName());
        this.signatureShape.GetPropsWriter().ejz(signing.GetSigningTime());
        // The field is registered with the broadcaster, which Save dispatches, and set as the
        // default rule in the window's extra settings.
        this.GetCatalog().AddHandler(this.signatureShape);
        this.GetSignatureStore().SetDefaultRule(this.signatureShape);
    }

    private void Initialize(Stream output, SaveContext settings, bool ownsOutput)
    {
        if (output == null)
        {
            // Both arguments are checked and the settings validated before any state is built.
            throw new ArgumentNullException(StringTable.GetString2(-231354827));
        }
        if (settings == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231354872));
        }
        settings.ValidateSettings();
        this.ownsStream = ownsOutput;
        this.context = new BlockContext(this, settings);
        this.writer = new StringTableWriter(output);
        this.broadcaster = new EventBroadcaster();
        this.properties = new DocumentProperties2(this.context);
        this.window = new DrawingWindowWriter(this.context);
        // Company and title on the context come from DataConversionHelper, not from the settings.
        this.context.sxq().SetCompany(DataConversionHelper.LoadPrimaryText());
        this.context.sxq().SetTitle(DataConversionHelper.LoadSecondaryText());
        if (this.context.sxu())
        {
            // When sxu() is true, the opening line is followed by five bytes written through mot
            // and an empty line; otherwise only a different single line is written.
            this.writer.mov(StringTable.GetString2(-231354877));
            this.writer.mot(0x25);
            this.writer.mot(0xc8);
            this.writer.mot(0xc9);
            this.writer.mot(0xca);
            this.writer.mot(0xcb);
            this.writer.mov(string.Empty);
        }
        else
        {
            this.writer.mov(StringTable.GetString2(-231354862));
        }
        // Each setter takes the settings value shown; for example SetKeywords receives Creator().
        // The pairing follows the code, not matching names, so check both sides before changing
        // one.
        this.documentInfo.SetKeywords(settings.Creator());
        this.documentInfo.SetAuthor(settings.Keywords());
        this.documentInfo.SetSubject(settings.Title());
        settings.CreatedDate();
        this.properties.CreatedDate();
        // The modified time is settings.CreatedDate() when properties.CreatedDate() is not
        // DateTime.MinValue, and the current UTC time otherwise.
        if (this.properties.CreatedDate() != DateTime.MinValue)
        {
            this.documentInfo.SetModified(settings.CreatedDate());
        }
        else
        {
            this.documentInfo.SetModified(DateTime.UtcNow);
        }
        settings.ModifiedDate();
        this.documentInfo.SetPrinted(settings.ModifiedDate());
        this.documentInfo.SetManager(settings.Language());
        this.properties.Subject(settings.Creator());
        this.properties.Title(settings.Keywords());
        this.properties.Author(settings.Title());
        this.properties.LastAuthor(DataConversionHelper.LoadPrimaryText());
        this.properties.Template(DataConversionHelper.LoadSecondaryText());
        // The two dates are read back from documentInfo, so properties and documentInfo hold the
        // same timestamps.
        this.properties.CreatedDate(this.documentInfo.GetModified());
        this.properties.ModifiedDate(this.documentInfo.GetPrinted());
        this.properties.Keywords(settings.Language());
        // Without IsPdfA, prolog and embeddedResource stay null, and GetLinearizer and
        // GetEncryptor return null.
        if (this.context.sxj().IsPdfA())
        {
            this.prolog = new PrologWriter(this.context, this.properties);
            this.embeddedResource = new EmbeddedResource(this.context);
        }
        if (this.context.sxj().NeedsAccessibility())
        {
            // Builds a container with one root element only when accessibility is needed;
            // otherwise GetExtensionHandler returns null.
            this.headings = new ContainerNode2(this.context);
            ElementNode node = new ElementNode(this.context, StringTable.GetString2(-231354655));
            this.headings.AddChild(node);
        }
    }

    private void WriteTrailer(int tableOffset)
    {
        this.writer.mov(StringTable.GetString2(-231354640));
        this.writer.mow();
        // The trailer holds the writer's object count and references to the properties and window
        // objects through vxh(). It also references the encryption record when encryption is on.
        this.writer.mos(StringTable.GetString2(-231354682), this.writer.GetCount());
        this.writer.mov(StringTable.GetString2(-231353521), this.properties.vxh());
        this.writer.mov(StringTable.GetString2(-231354662), this.window.vxh());
        if (this.context.sxj().HasEncryption())
        {
            this.writer.mov(StringTable.GetString2(-231354706), this.encryptionRecord.vxh());
        }
        if (this.context.sxu() || this.context.sxj().HasEncryption())
        {
            // The hex form of the cached document ID is inserted into a format string; this entry
            // appears when sxu() or encryption is on.
            this.writer.mov(StringTable.GetString2(-231354691), string.Format(StringTable.GetString2(-231354697), DataConversionHelper.BytesToHexString(this.GetDocumentId())));
        }
        this.writer.mox();
        this.writer.mov();
        this.writer.mov(StringTable.GetString2(-231354750));
        // The table offset received from Save is written last, as invariant integer text.
        this.writer.mov(ValueFormatter.FormatIntInvariant(tableOffset));
    }

    private byte[] GetDocumentId()
    {
        // Computed once, so replacing documentInfo afterwards through SetDocumentInfo leaves the
        // ID unchanged.
        if (this.documentId != null)
        {
            return this.documentId;
        }
        string format = StringTable.GetString2(-231354734);
        string text;
        // Eight values fill the format placeholders in this fixed order, with the two dates passed
        // through FormatDate; the text is UTF-8 encoded and hashed by Md5Hasher.
        object[] values = new object[8];
        values[0] = this.documentInfo.GetKeywords();
        values[1] = this.documentInfo.GetCompany();
        values[2] = this.documentInfo.GetManager();
        values[3] = this.documentInfo.GetTitle();
        values[4] = this.documentInfo.GetSubject();
        values[5] = this.documentInfo.GetAuthor();
        values[6] = ValueFormatter.FormatDate(this.documentInfo.GetModified());
        values[7] = ValueFormatter.FormatDate(this.documentInfo.GetPrinted());
        text = string.Format(format, values);
        this.documentId = Md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(text));
        return this.documentId;
    }

    public Stream GetOutputStream()
    {
        return this.writer.mos();
    }

    public RecordInfo GetDocumentInfo()
    {
        return this.documentInfo;
    }

    public void SetDocumentInfo(RecordInfo info)
    {
        // Replaces the record wholesale; properties received their copies during construction and
        // are not updated by this call.
        this.documentInfo = info;
    }

    public EncryptionRecord GetThumbnailStore()
    {
        // Returns the encryption record, which is null until the first page begins with encryption
        // enabled.
        return this.encryptionRecord;
    }

    internal BlockContext GetContext()
    {
        return this.context;
    }

    internal ContainerNode2 GetExtensionHandler()
    {
        return this.headings;
    }

    public BookLayout GetResourceSet()
    {
        // GetResourceSet, GetFontSet and GetLayout read and write settings held by the window
        // writer, which Save writes.
        return this.window.GetCursor();
    }

    public void SetResourceSet(BookLayout layout)
    {
        this.window.SetCursor(layout);
    }

    public PageMode GetFontSet()
    {
        return this.window.GetWindowMode();
    }

    public void SetFontSet(PageMode mode)
    {
        this.window.SetWindowMode(mode);
    }

    internal ValidationRulesWriter GetSignatureStore()
    {
        return this.window.GetExtraSettings();
    }

    public PageContentWriter GetCurrentPage()
    {
        return this.currentPage;
    }

    internal PdfResourceManager GetPageTree()
    {
        // Reaches the child writer of the grid settings list, the same list BeginPage adds each
        // page to.
        return this.GetResourceManager().GetChildWriter();
    }

    internal EventBroadcaster GetCatalog()
    {
        return this.broadcaster;
    }

    internal BlockTree GetImageCache()
    {
        return this.window.GetViewSettings();
    }

    internal PrologWriter GetLinearizer()
    {
        return this.prolog;
    }

    internal EmbeddedResource GetEncryptor()
    {
        return this.embeddedResource;
    }

    internal ListSection GetResourceManager()
    {
        return this.window.GetGridSettings();
    }

    public ViewerSettings GetLayout()
    {
        return this.window.GetFrameSettings();
    }
}
