/*
 * Turns drawing calls into a paged document written to a stream. BeginDocument builds the
 * document's info, catalog and metadata entries and opens the first page. Each StartRun opens a
 * numbered page and its content stream, and FinishLine releases it. EndDocument writes the page
 * tree, the shared font, image, brush and alpha-state resources and one outline entry per page,
 * then saves. Alongside the content operators, a tree of GraphicsNode objects records transforms,
 * clips and drawn markers, and PushState/PopState keep a node stack in step with the content's
 * save and restore.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;

/// <summary>
/// Copies made by Duplicate or CloneState share the document, writers, node stack and page content
/// with their source, so drawing through any copy lands in the same page.
/// </summary>
internal sealed class ReportGraphicsContext : DrawingElement, IBorderSettings, IStreamHolder
{
    /// <summary>
    /// Every write goes through this buffered stream. SetOutput wraps a plain stream in it, and
    /// ClosePage commits it.
    /// </summary>
    private BufferedStreamBase output;
    private DataSession document;
    private PdfContentWriter pageContent;
    private ItemGenerator fontWriter;
    private RenderOptions6 imageWriter;
    private BrushResourceWriter brushWriter;
    /// <summary>
    /// Caches image resources per tag and then per caller key, so a tagged bitmap is added to the
    /// document only once. ResetWriters clears it for each new document.
    /// </summary>
    private Dictionary<string, Dictionary<object, AttributeValue>> taggedImages;
    private int pageCount;
    /// <summary>
    /// Filled only by SetStartBorders: always three slots, with the caller's count kept separately.
    /// </summary>
    private BorderSegment[] startBorders;
    private int startBorderCount;
    private TransformedFont startBorderFont;
    /// <summary>
    /// Filled only by SetEndBorders, in the same three-slot layout as the start borders.
    /// </summary>
    private BorderSegment[] endBorders;
    private int endBorderCount;
    private TransformedFont endBorderFont;
    /// <summary>
    /// Holds one name per started page. WritePages reads entry page-1 for each page's outline
    /// title, so it needs at least pageCount entries.
    /// </summary>
    private IList<string> pageNames;
    private int nextAlphaIndex;
    /// <summary>
    /// Maps each distinct alpha (a boxed nullable float) to the graphics-state name that ApplyBrush
    /// gave it. WritePages emits one state dictionary per entry.
    /// </summary>
    private IDictionary<object, object> alphaStates;
    /// <summary>
    /// Flips the y axis: (1,0,0,-1,0,height) maps y to height - y, so with height 800 the point y=0
    /// lands at 800.
    /// </summary>
    private TransformMatrix2 pageTransform;
    private Rectangle clipBounds;
    private GraphicsPath clipPath;
    private GraphicsNode currentNode;
    /// <summary>
    /// Set when ClosePath pushed a state for filling, so the next ClosePath on a clipped node pops
    /// it before pushing again.
    /// </summary>
    private bool fillStatePushed;
    /// <summary>
    /// Winding flag from the last clip path. RestoreClip reuses it to choose nonzero or even-odd
    /// fill.
    /// </summary>
    private bool lastPathWinding;
    private Stack<GraphicsNode> nodeStack;
    private NodeMarker lastMarker;
    /// <summary>
    /// Logical transform kept next to what has been written to the content. ApplyMatrix derives
    /// deltas from it.
    /// </summary>
    protected Matrix transform;
    /// <summary>
    /// Snapshot from SaveTransform. StartRun concatenates it again on every page after the first
    /// when it is not the identity.
    /// </summary>
    protected Matrix savedTransform;
    private Brush currentBrush;
    private IValueFormatter encoding;
    /// <summary>
    /// Set by MarkNeedsState. Duplicate uses it once to skip its state push.
    /// </summary>
    private bool needsState;
    /// <summary>
    /// When true, the next BeginClip pops one saved state and clears the flag. StartRun sets it
    /// again for each page after the first.
    /// </summary>
    private bool popPending = true;

    /// <summary>
    /// Initialize never touches output, so its order relative to SetOutput does not matter here or
    /// in the sized constructor.
    /// </summary>
    public ReportGraphicsContext(Stream stream)
    {
        SetOutput(stream);
        Initialize();
    }

    public ReportGraphicsContext(Stream stream, Size size) : base(size)
    {
        Initialize();
        SetOutput(stream);
    }

    /// <summary>
    /// Transform, saved transform, page transform, clip bounds and clip path are copied. The node
    /// stack, current node, writers, document, page content, page-name list and alpha table are
    /// shared references. pageCount and nextAlphaIndex are copied as values, so a copy's page count
    /// can fall out of step with its source.
    /// </summary>
    internal ReportGraphicsContext(ReportGraphicsContext other, bool popPending) : base(other)
    {
        this.popPending = popPending;
        transform = other.transform.Clone();
        if (other.savedTransform != null)
        {
            savedTransform = other.savedTransform.Clone();
        }
        pageTransform = other.pageTransform.Clone();
        clipBounds = new Rectangle(other.clipBounds.X, other.clipBounds.Y, other.clipBounds.Width, other.clipBounds.Height);
        clipPath = other.clipPath != null ? (GraphicsPath)other.clipPath.Clone() : null;
        fillStatePushed = other.fillStatePushed;
        nodeStack = other.nodeStack;
        currentNode = other.currentNode;
        currentBrush = other.currentBrush;
        encoding = other.encoding;
        output = other.output;
        document = other.document;
        pageContent = other.pageContent;
        imageWriter = other.imageWriter;
        brushWriter = other.brushWriter;
        fontWriter = other.fontWriter;
        taggedImages = other.taggedImages;
        pageCount = other.pageCount;
        pageNames = other.pageNames;
        nextAlphaIndex = other.nextAlphaIndex;
        alphaStates = other.alphaStates;
    }

    /// <summary>
    /// Full type name used as a prefix so that some setting keys are scoped to this class.
    /// </summary>
    private static readonly string TypeName = typeof(ReportGraphicsContext).FullName;
    public static readonly string DocumentNamePrefix = string.Concat(TypeName, StringTable5.Lookup(-845045794));
    public static readonly string TransparentKey = StringTable5.Lookup(-845046280);
    public static readonly string UseBackgroundColorKey = StringTable5.Lookup(-844740068);
    public static readonly string BackgroundColorKey = StringTable5.Lookup(-845046378);
    public static readonly string PageSizeKey = StringTable5.Lookup(-845046368);
    public static readonly string MarginsKey = StringTable5.Lookup(-845046351);
    public static readonly string OrientationKey = StringTable5.Lookup(-845046193);
    public static readonly string EmbedStandardFontsKey = StringTable5.Lookup(-845046179);
    public static readonly string EmbedFontsKey = StringTable5.Lookup(-845046163);
    public static readonly string FontEncodingKey = StringTable5.Lookup(-845045777);
    private static readonly string DefaultNameKey = string.Concat(TypeName, StringTable5.Lookup(-845045764));
    private static readonly string ThumbnailSizeKey = string.Concat(TypeName, StringTable5.Lookup(-845045878));
    public static readonly string CompressKey = string.Concat(TypeName, StringTable5.Lookup(-845045851));
    public static readonly string ImageCompressionKey = StringTable5.Lookup(-845045835);
    private static readonly string ProducerPrefix = StringTable5.Lookup(-845046236);
    public static readonly string TitleKey = StringTable5.Lookup(-845047743);
    public static readonly string AuthorKey = StringTable5.Lookup(-844739652);
    public static readonly string SubjectKey = StringTable5.Lookup(-845047724);
    public static readonly string KeywordsKey = StringTable5.Lookup(-845047706);
    public static readonly string ReportErrorsKey = string.Concat(TypeName, StringTable5.Lookup(-845046148));
    public static readonly string ReportWarningsKey = string.Concat(TypeName, StringTable5.Lookup(-845046249));
    /// <summary>
    /// Static initializers run in textual order, so every key above already holds its value when
    /// CreateDefaultSettings runs. Initialize copies these defaults into each instance.
    /// </summary>
    private static readonly SettingsStore DefaultSettings = CreateDefaultSettings();
    private static readonly string[] CompressionFilters = new string[] { StringTable5.Lookup(-845047689), StringTable5.Lookup(-845047685) };
    private static readonly string[] NoFilters = new string[0];
    /// <summary>
    /// Static, so it is shared by every instance. Initialize resets it to zero for all of them, and
    /// push and pop move it up and down.
    /// </summary>
    private static int stateDepth = 0;

    private static SettingsStore CreateDefaultSettings()
    {
        SettingsStore settings = new SettingsStore();
        settings.SetBool(TransparentKey, true);
        settings.SetBool(UseBackgroundColorKey, false);
        settings.SetColor(BackgroundColorKey, Color.Gray);
        settings.SetString(DocumentNamePrefix, StringTable5.Lookup(-845047795));
        settings.SetBool(CompressKey, true);
        settings.SetString(PageSizeKey, StringTable5.Lookup(-845045892));
        settings.SetEdges(MarginsKey, ColorConverter2.ParseEdges(StringTable5.Lookup(-845046013)));
        settings.SetString(OrientationKey, StringTable5.Lookup(-845046008));
        settings.SetBool(EmbedStandardFontsKey, true);
        settings.SetBool(EmbedFontsKey, true);
        settings.SetString(FontEncodingKey, StringTable5.Lookup(-844715627));
        // Stored as a flag, computed once from the document-name default set a few lines earlier.
        settings.SetBool(DefaultNameKey, settings.GetRawString(DocumentNamePrefix).Equals(StringTable5.Lookup(-845047772)));
        settings.SetSize(ThumbnailSizeKey, new Size(128, 128));
        settings.SetString(ImageCompressionKey, StringTable5.Lookup(-845047749));
        settings.SetString(TitleKey, string.Empty);
        settings.SetString(AuthorKey, string.Empty);
        settings.SetString(SubjectKey, string.Empty);
        settings.SetString(KeywordsKey, string.Empty);
        settings.SetBool(ReportErrorsKey, true);
        settings.SetBool(ReportWarningsKey, true);
        return settings;
    }

    /// <summary>
    /// Closes the open page through EndClip, which also zeroes the page count. The default font is
    /// 12-point regular, and the transform returns to the identity.
    /// </summary>
    internal override void ResetState()
    {
        base.ResetState();
        popPending = true;
        pageCount = 0;
        pageNames = new List<string>();
        base.SetEffect(new FontInstance(FontManager.GetInstance().GetFont(StringTable5.Lookup(-845046216), 12f, FontStyle.Regular)));
        transform = new Matrix();
        EndClip();
    }

    /// <summary>
    /// When visible, runs the full reset, which closes the page. Otherwise it resets font and
    /// transform but keeps the page count, the names and the open content, and rebuilds the y-flip
    /// for the current height.
    /// </summary>
    internal override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            ResetState();
            return;
        }
        base.ResetState();
        popPending = true;
        base.SetEffect(new FontInstance(FontManager.GetInstance().GetFont(StringTable5.Lookup(-845046216), 12f, FontStyle.Regular)));
        transform = new Matrix();
        lastMarker = null;
        pageTransform = new TransformMatrix2(1f, 0f, 0f, -1f, 0f, (float)GetDimensions().Height);
    }

    private void Initialize()
    {
        DisplayName = StringTable5.Lookup(-845107971);
        pageCount = 0;
        pageNames = new List<string>();
        transform = new Matrix();
        nodeStack = new Stack<GraphicsNode>();
        fillStatePushed = false;
        // Resets the shared static depth counter for every instance, not just this one.
        stateDepth = 0;
        pageTransform = new TransformMatrix2(1f, 0f, 0f, -1f, 0f, (float)Dimensions.Height);
        ReplaceProperties(DefaultSettings);
    }

    /// <summary>
    /// Reuses a stream that is already buffered instead of wrapping it a second time.
    /// </summary>
    private void SetOutput(Stream stream)
    {
        if (stream is BufferedStreamBase)
        {
            output = (BufferedStreamBase)stream;
            return;
        }
        output = new BufferedStreamBase(stream);
    }

    /// <summary>
    /// Sets the default font before building, so the first page starts with it. IO failures go to
    /// HandleException instead of propagating.
    /// </summary>
    internal override void BeginDocument()
    {
        base.SetEffect(new FontInstance(FontManager.GetInstance().GetFont(StringTable5.Lookup(-845046216), 12f, FontStyle.Regular)));
        try
        {
            BuildDocument();
        }
        catch (IOException e)
        {
            HandleException(e);
        }
    }

    /// <summary>
    /// Pages and resources must be written before SaveDocument releases the document.
    /// </summary>
    internal override void EndDocument()
    {
        try
        {
            WritePages();
            SaveDocument();
        }
        catch (IOException e)
        {
            HandleException(e);
        }
    }

    internal override void BeginClip()
    {
        try
        {
            // One-shot: pops the state left open by an earlier page or copy, then clears the flag
            // so later calls do nothing.
            if (popPending)
            {
                PopState();
                popPending = false;
            }
        }
        catch (IOException e)
        {
            HandleException(e);
        }
    }

    /// <summary>
    /// Copies the six affine elements in order into a System.Drawing matrix.
    /// </summary>
    private static Matrix ToMatrix(TransformMatrix2 matrix)
    {
        float[] elements = matrix.GetElements();
        return new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
    }

    /// <summary>
    /// Creates a fresh document over the output and binds the writers to it. Then it writes the
    /// info, catalog and metadata objects, resets the alpha-state table and opens page 1 with a
    /// default name.
    /// </summary>
    internal void BuildDocument()
    {
        // The scale is a percentage: 150 becomes 1.5. It is stored in the properties before the
        // document is constructed, so the document sees it in its settings.
        float scale = Clip.GetScalePercent() / 100f;
        GetProperties().Add(StringTable5.Lookup(-845047593), scale.ToString());
        document = new DataSession(output, StringTable5.Lookup(-845047572), (SettingsStore)GetProperties());
        ResetWriters();
        // Version.ToString(2) gives only the major and minor numbers; the producer string is the
        // prefix followed by these.
        string version = Assembly.GetExecutingAssembly().GetName().Version.ToString(2);
        string producer = ProducerPrefix + version;

        TableAccessor info = document.SelectTable(StringTable5.Lookup(-845047566));
        info.SetAuthor(GetString(AuthorKey));
        info.SetTitle(GetString(TitleKey));
        info.SetSubject(GetString(SubjectKey));
        info.SetKeywords(GetString(KeywordsKey));
        info.SetCreator(GetCaption());
        info.SetProducer(producer);
        // A single timestamp is used for both creation and modification.
        DateTime now = DateTime.Now;
        info.SetCreationDate(now);
        info.SetModificationDate(now);
        info.SetTrapped(StringTable5.Lookup(-845047676));
        document.Release(info);

        ViewAccessor catalog = document.OpenView(StringTable5.Lookup(-845047672), StringTable5.Lookup(-845047654));
        catalog.SetPages(StringTable5.Lookup(-845047637));
        catalog.SetOutlines(StringTable5.Lookup(-845047620));
        catalog.SetMetadata(StringTable5.Lookup(-845047478));
        catalog.SetOpenAction(new object[] { document.Intern(StringTable5.Lookup(-845047464)), document.CreateReference(StringTable5.Lookup(-845047444)) });
        document.Release(catalog);

        StreamAccessor metadata = document.OpenStream(StringTable5.Lookup(-845047478));
        metadata.SetEncoded(true);
        metadata.SetFiltered(false);
        document.Release(metadata);

        // Alpha-state names restart for each document, because the table is replaced here.
        nextAlphaIndex = 1;
        alphaStates = new Dictionary<object, object>();
        StartRun((string)null);
    }

    /// <summary>
    /// Each writer is created on first use and afterwards rebound to the new document and cleared.
    /// The brush writer takes the image writer, so the image writer must exist first.
    /// </summary>
    private void ResetWriters()
    {
        if (imageWriter == null)
        {
            imageWriter = new RenderOptions6(document);
        }
        else
        {
            imageWriter.SetDocument(document);
            imageWriter.Reset();
        }
        if (brushWriter == null)
        {
            brushWriter = new BrushResourceWriter(document, imageWriter);
        }
        else
        {
            brushWriter.SetDocument(document);
            brushWriter.Reset();
        }
        if (fontWriter == null)
        {
            fontWriter = new ItemGenerator(document);
        }
        else
        {
            fontWriter.Rebind(document);
            fontWriter.ClearEntries();
        }
        if (taggedImages == null)
        {
            taggedImages = new Dictionary<string, Dictionary<object, AttributeValue>>();
            return;
        }
        taggedImages.Clear();
    }

    /// <summary>
    /// Paints the page background. Transparent takes precedence and only sets an empty tint.
    /// Otherwise the background colour, when enabled, or else white fills the full page dimensions.
    /// </summary>
    internal override void Flush()
    {
        if (GetBool(TransparentKey))
        {
            SetTint(Color.Empty);
            return;
        }
        if (GetBool(UseBackgroundColorKey))
        {
            SetTint(GetColor(BackgroundColorKey));
            FillRectangleSolid(0f, 0f, GetDimensions().Width, GetDimensions().Height);
            return;
        }
        SetTint(Color.White);
        FillRectangleSolid(0f, 0f, GetDimensions().Width, GetDimensions().Height);
    }

    /// <summary>
    /// Closes the open page, then writes the page tree, the fonts, images, brushes and alpha
    /// states, the shared resource dictionary, the outline and finally the deferred resource data.
    /// </summary>
    internal void WritePages()
    {
        FinishLine();
        Updater pages = document.Update(StringTable5.Lookup(-845047654), null);
        for (int page = 1; page <= pageCount; page++)
        {
            // Adds one kid per page, numbered 1 through pageCount.
            pages.AddKid(StringTable5.Lookup(-844767457) + page.ToString());
        }
        pages.SetResources(StringTable5.Lookup(-845047438));
        document.Release(pages);
        document.Bind(StringTable5.Lookup(-845047550), new object[]
        {
            document.CreateReference(StringTable5.Lookup(-845108097)),
            document.CreateReference(StringTable5.Lookup(-844767623)),
            document.CreateReference(StringTable5.Lookup(-845047536))
        });

        // Each writer returns how many items it wrote. The counts decide below which resource
        // categories are listed.
        int fontCount = fontWriter.ProcessAll();
        int imageCount = imageWriter.WriteAll();
        int brushCount = brushWriter.WriteAll();

        if (alphaStates.Count > 0)
        {
            ScopedLogger states = document.CreateDictionary(StringTable5.Lookup(-845082634));
            foreach (object key in alphaStates.Keys)
            {
                // Keys are the boxed floats stored by ApplyBrush, so the cast and .Value succeed
                // for entries made there.
                float? alpha = (float?)key;
                string name = (string)alphaStates[key];
                ScopedLogger state = states.CreateDictionary(name);
                // The same alpha is written under two keys, so stroke and fill share one opacity.
                state.Write(StringTable5.Lookup(-844688473), (double)alpha.Value);
                state.Write(StringTable5.Lookup(-845047517), (double)alpha.Value);
                state.Write(StringTable5.Lookup(-845047510), document.CreateReference(StringTable5.Lookup(-844731510)));
                state.Write(StringTable5.Lookup(-845047503), false);
                states.Close2(state);
            }
            document.Release(states);
        }

        ScopedLogger resources = document.CreateDictionary(StringTable5.Lookup(-845047438));
        resources.Write(StringTable5.Lookup(-845047353), document.Intern(StringTable5.Lookup(-845047550)));
        if (fontCount > 0)
        {
            resources.Write(StringTable5.Lookup(-844735422), document.Intern(StringTable5.Lookup(-845047351)));
        }
        if (imageCount > 0)
        {
            resources.Write(StringTable5.Lookup(-845082739), document.Intern(StringTable5.Lookup(-845047334)));
        }
        if (brushCount > 0)
        {
            resources.Write(StringTable5.Lookup(-845087208), document.Intern(StringTable5.Lookup(-845087208)));
        }
        if (alphaStates.Count > 0)
        {
            resources.Write(StringTable5.Lookup(-845082634), document.Intern(StringTable5.Lookup(-845082634)));
        }
        document.Release(resources);

        // The outline node refers to the last page number as its final entry.
        ErrorLogger outline = document.CreateNode(StringTable5.Lookup(-845047637), StringTable5.Lookup(-845047317), StringTable5.Lookup(-845047300) + pageCount.ToString());
        document.Release(outline);

        for (int page = 1; page <= pageCount; page++)
        {
            // Links each entry to its neighbours. With three pages, page 2 links back to 1 and
            // forward to 3, page 1 has no previous link and page 3 has no next link.
            string previous = page <= 1 ? null : StringTable5.Lookup(-845047300) + (page - 1).ToString();
            string next = page >= pageCount ? null : StringTable5.Lookup(-845047300) + (page + 1).ToString();
            AttributeWriter3 entry = document.BatchExecute(StringTable5.Lookup(-845047300) + page.ToString(), pageNames[page - 1], StringTable5.Lookup(-845047637), previous, next);
            entry.AddTextValue(new object[] { document.Intern(StringTable5.Lookup(-844767457) + page.ToString()), document.CreateReference(StringTable5.Lookup(-845047444)) });
            document.Release(entry);
        }
        WriteResources();
    }

    internal void SaveDocument()
    {
        document.Release();
    }

    /// <summary>
    /// Runs after WritePages has listed everything. Fonts are generated using the embed flag and
    /// the font-encoding setting.
    /// </summary>
    private void WriteResources()
    {
        imageWriter.ApplyBrushes();
        brushWriter.ApplyBrushes();
        fontWriter.Generate(GetBool(EmbedFontsKey), GetString(FontEncodingKey));
    }

    /// <summary>
    /// Closes the current page and forgets every page counted so far.
    /// </summary>
    internal override void EndClip()
    {
        ClosePage();
        pageCount = 0;
    }

    internal override void EndClip(bool all)
    {
        ClosePage();
        if (all)
        {
            pageCount = 0;
            return;
        }
        // Removes one page without going below zero: 3 becomes 2, 1 becomes 0 and 0 stays 0.
        pageCount = pageCount > 1 ? pageCount - 1 : 0;
    }

    /// <summary>
    /// Releases the content and commits the buffered output, then clears the last marker and
    /// rebuilds the y-flip for the current height.
    /// </summary>
    private void ClosePage()
    {
        document.Release(pageContent);
        output.Commit();
        pageContent = null;
        lastMarker = null;
        pageTransform = new TransformMatrix2(1f, 0f, 0f, -1f, 0f, (float)GetDimensions().Height);
    }

    public void Finish()
    {
    }

    /// <summary>
    /// The page is counted before it is named, so a default name uses the new number. Every
    /// started page adds its name, even one already in the list.
    /// </summary>
    public bool StartRun(string name)
    {
        if (!StartRun((float)Dimensions.Width, (float)Dimensions.Height))
        {
            return false;
        }
        if (name == null)
        {
            // The default name is the new page number placed between two table strings. A failed
            // start returns before this point, so it adds no name.
            name = StringTable5.Lookup(-845047410) + pageCount.ToString() + StringTable5.Lookup(-845047406);
        }
        pageNames.Add(name);
        return true;
    }

    /// <summary>
    /// Builds a fresh node tree for the page, works out size, margins and any rotation, and opens
    /// the page and its content stream. It then sets the page transform and clip, paints the
    /// background and reapplies the saved transform.
    /// </summary>
    public bool StartRun(float width, float height)
    {
        // The buffer size is set to 4096 before anything for the page is written.
        output.SetBufferSize(4096);
        // The root holds the y-flip, and drawing nodes hang under the child that becomes current.
        GraphicsNode root = new GraphicsNode();
        root.SetTransform(pageTransform.Clone());
        currentNode = new GraphicsNode();
        root.AddChild(currentNode);

        // Read before the possible override below, so ParseEdges further down uses this earlier
        // value, while ParsePageSize and the rotation checks read the property again.
        string orientation = GetString(OrientationKey);
        Matrix pageMatrix = GetMatrix(StringTable5.Lookup(-845046069));
        if (pageMatrix != null)
        {
            // Elements 1 and 2 equal to ±1 with opposite signs mean a quarter-turn page matrix,
            // and that forces the orientation property to the table value.
            if (pageMatrix.Elements[1] == 1f && pageMatrix.Elements[2] == -1f || pageMatrix.Elements[1] == -1f && pageMatrix.Elements[2] == 1f)
            {
                if (!orientation.Equals(StringTable5.Lookup(-845046046)))
                {
                    GetProperties()[OrientationKey] = StringTable5.Lookup(-845046046);
                }
            }
        }

        ExportSettings pageSettings = ColorConverter2.ParsePageSize(new ExportSettings((int)width, (int)height), GetString(OrientationKey));
        Size size = pageSettings.GetSize();
        float offsetX = 0f;
        float offsetY = 0f;
        IntRect margins = GetResource(MarginsKey);
        // Margins apply only when either edge is nonzero. margins.Y becomes the x offset and
        // margins.X the y offset.
        if (margins.Y != 0 || margins.X != 0)
        {
            margins = ColorConverter2.ParseEdges(margins, orientation);
            offsetX = margins.Y;
            offsetY = margins.X;
        }
        SetClipBounds(new Rectangle(0, 0, size.Width, size.Height));

        // A page still open makes this call fail. The node tree above has already been replaced,
        // while pageCount stays unchanged.
        if (pageContent != null)
        {
            ReportError(StringTable5.Lookup(-845047410) + pageCount.ToString() + StringTable5.Lookup(-845047392));
            return false;
        }
        // Counted here, before naming, so the page, content and default-name numbers all match.
        pageCount++;
        if (pageCount > 1)
        {
            popPending = true;
        }

        Deleter page = document.Delete(StringTable5.Lookup(-844767457) + pageCount.ToString(), StringTable5.Lookup(-845047654));
        page.SetContents(StringTable5.Lookup(-845047185) + pageCount.ToString());
        page.SetMediaBox(0d, 0d, size.Width, size.Height);
        document.Release(page);
        // CompressKey picks between the two compression filters and no filters at all.
        pageContent = document.ExecuteQuery(StringTable5.Lookup(-845047185) + pageCount.ToString(), GetBool(CompressKey) ? CompressionFilters : NoFilters);

        Rectangle clip = new Rectangle((int)offsetX, (int)offsetY, size.Width, size.Height);
        // Shifts drawing by the margins: offsets of 36 and 36 give a translation of (-36,-36).
        Matrix matrix = new Matrix(1f, 0f, 0f, 1f, -offsetX, -offsetY);
        if (pageMatrix != null)
        {
            // For a quarter-turn, the combined matrix is inverted or translated by the page
            // extent, depending on orientation, and the clip swaps width and height.
            matrix.Multiply(pageMatrix);
            if (matrix.Elements[1] == 1f && matrix.Elements[2] == -1f)
            {
                if (GetString(OrientationKey).Equals(StringTable5.Lookup(-845046046)))
                {
                    matrix.Invert();
                    matrix.Translate((float)(-size.Height), 0f);
                }
                else
                {
                    matrix.Translate((float)(-size.Width), 0f);
                }
                clip = new Rectangle((int)offsetX, (int)offsetY, size.Height, size.Width);
            }
            else if (matrix.Elements[1] == -1f && matrix.Elements[2] == 1f)
            {
                if (GetString(OrientationKey).Equals(StringTable5.Lookup(-845046046)))
                {
                    matrix.Invert();
                    matrix.Translate(0f, (float)size.Height);
                }
                else
                {
                    matrix.Translate(0f, (float)size.Width);
                }
                clip = new Rectangle((int)offsetX, (int)offsetY, size.Height, size.Width);
            }
        }
        ConcatTransform(matrix);
        ClipRectangle(clip.X, clip.Y, clip.Width, clip.Height);
        brushWriter.SetBaseMatrix(matrix);
        // Flush paints the background after the clip is set, so the paint stays within the page
        // area.
        Flush();
        // The saved transform is reapplied only on pages after the first.
        if (savedTransform != null && !savedTransform.IsIdentity && pageCount > 1)
        {
            ConcatTransform(savedTransform);
        }
        return true;
    }

    /// <summary>
    /// With no page open, it reports an error and changes nothing. Otherwise it releases the
    /// content and resets the logical transform to the identity.
    /// </summary>
    public void FinishLine()
    {
        if (pageContent == null)
        {
            ReportError(StringTable5.Lookup(-845047410) + pageCount.ToString() + StringTable5.Lookup(-845047172));
            return;
        }
        document.Release(pageContent);
        pageContent = null;
        transform = new Matrix();
    }

    internal void SaveTransform()
    {
        // Cloned so that later changes to the transform leave the snapshot untouched.
        savedTransform = transform.Clone();
    }

    public int GetDepth()
    {
        return pageCount;
    }

    /// <summary>
    /// Casts to this class, so another IBorderSettings implementation throws InvalidCastException.
    /// Only the page content, page count and current node are taken over.
    /// </summary>
    public void CopyStateFrom(IBorderSettings other)
    {
        pageContent = ((ReportGraphicsContext)other).pageContent;
        pageCount = other.GetDepth();
        currentNode = ((ReportGraphicsContext)other).currentNode;
    }

    internal void SetStartBorders(TransformedFont font, BorderSegment first, BorderSegment second, BorderSegment third, int count)
    {
        startBorderFont = font;
        startBorders = new BorderSegment[3];
        startBorders[0] = first;
        startBorders[1] = second;
        startBorders[2] = third;
        startBorderCount = count;
    }

    internal void SetEndBorders(TransformedFont font, BorderSegment first, BorderSegment second, BorderSegment third, int count)
    {
        endBorderFont = font;
        endBorders = new BorderSegment[3];
        endBorders[0] = first;
        endBorders[1] = second;
        endBorders[2] = third;
        endBorderCount = count;
    }

    internal void MarkNeedsState()
    {
        needsState = true;
    }

    /// <summary>
    /// The copy is taken before any push, so it keeps the current node from before the push. If the
    /// flag is set and the current node has a non-identity transform, the flag clears and no state
    /// is pushed. Otherwise this instance pushes a state, which a later pop through the shared
    /// stack restores.
    /// </summary>
    internal override DrawingElement Duplicate()
    {
        ReportGraphicsContext copy = new ReportGraphicsContext(this, true);
        if (needsState)
        {
            if (currentNode.GetTransform() != null && !currentNode.GetTransform().IsIdentity())
            {
                needsState = false;
                return copy;
            }
        }
        try
        {
            PushState();
        }
        catch (IOException e)
        {
            HandleException(e);
        }
        return copy;
    }

    internal DrawingElement CloneState()
    {
        return new ReportGraphicsContext(this, true);
    }

    /// <summary>
    /// Pushes first, so the copy starts on the new child node. It then moves the copy's origin to
    /// (x, y) and clips it to width by height from that origin.
    /// </summary>
    internal DrawingElement Duplicate(float x, float y, float width, float height)
    {
        try
        {
            PushState();
        }
        catch (IOException e)
        {
            HandleException(e);
        }
        ReportGraphicsContext copy = new ReportGraphicsContext(this, true);
        copy.MoveTo(x, y);
        copy.ClipRectangle(0f, 0f, width, height);
        return copy;
    }

    /// <summary>
    /// Saves the content's graphics state and starts a child node that becomes current. The
    /// previous node waits on the shared stack for the matching PopState.
    /// </summary>
    internal void PushState()
    {
        pageContent.SaveState();
        nodeStack.Push(currentNode);
        GraphicsNode node = new GraphicsNode();
        currentNode.AddChild(node);
        currentNode = node;
        stateDepth++;
    }

    /// <summary>
    /// With the shared node stack empty, a pop only writes a message to standard error. Neither
    /// the node stack nor the page content changes.
    /// </summary>
    internal void PopState()
    {
        if (nodeStack.Count <= 0)
        {
            Console.Error.WriteLine(StringTable5.Lookup(-845047247));
            return;
        }
        // Restores the node saved by the matching PushState, then the content's graphics state.
        stateDepth--;
        currentNode = nodeStack.Pop();
        pageContent.RestoreState();
    }

    /// <summary>
    /// On a clipped node, pops the state a previous call pushed, so fill states do not pile up.
    /// Then it pushes a new state and reapplies the stored fill brush inside it.
    /// </summary>
    internal override void ClosePath()
    {
        try
        {
            if (currentNode.GetClip() != null && fillStatePushed)
            {
                PopState();
                fillStatePushed = false;
            }
            PushState();
            RestoreFillBrush();
            fillStatePushed = true;
        }
        catch (IOException e)
        {
            HandleException(e);
        }
    }

    internal override void DrawPath(GraphicsPath path)
    {
        // Without a pen transform, the path is stroked as is. With one, the pen matrix is
        // concatenated only around the stroke and undone by its inverse, so the path coordinates
        // stay put while the stroke is shaped by the pen matrix.
        if (GetOutlinePen().Transform == null || GetOutlinePen().Transform.IsIdentity)
        {
            pageContent.AppendPath(path);
            pageContent.Stroke();
        }
        else
        {
            pageContent.AppendPath(path);
            Matrix inverse = GetOutlinePen().Transform.Clone();
            inverse.Invert();
            ConcatTransform(GetOutlinePen().Transform);
            pageContent.Stroke();
            ConcatTransform(inverse);
        }
        lastMarker = new PathMarker();
        currentNode.AddChild(lastMarker);
    }

    /// <summary>
    /// AppendPath reports the winding rule: true fills with nonzero, false with even-odd.
    /// </summary>
    internal override void FillPath(GraphicsPath path)
    {
        bool winding = pageContent.AppendPath(path);
        FillCurrentPath(winding);
        pageContent.FinishFill();
    }

    /// <summary>
    /// Resumes a fill that PushClip suspended and reapplies the fill brush before filling the path
    /// with the last clip's winding rule.
    /// </summary>
    internal void RestoreClip()
    {
        if (pageContent.IsFillSuspended())
        {
            pageContent.ResumeFill();
            ApplyBrush(Fill);
        }
        FillCurrentPath(lastPathWinding);
    }

    private void FillCurrentPath(bool winding)
    {
        if (!winding)
        {
            pageContent.FillEvenOdd();
        }
        else
        {
            pageContent.Fill();
        }
        lastMarker = new PathMarker();
        currentNode.AddChild(lastMarker);
    }

    /// <summary>
    /// Adds a new image resource on every call. DrawTagged is the cached route.
    /// </summary>
    internal override void DrawImage2(Bitmap bitmap, Matrix matrix, Color transparentColor)
    {
        AttributeValue image = imageWriter.AddImage(bitmap, transparentColor, GetString(ImageCompressionKey));
        DrawImageReference(image, bitmap, matrix);
    }

    /// <summary>
    /// Draws the image inside a pushed state so the concatenated matrix does not leak, then records
    /// the combined matrix in a new node with an image marker.
    /// </summary>
    private void DrawImageReference(AttributeValue image, Bitmap bitmap, Matrix matrix)
    {
        // Maps the unit square to the bitmap's pixel size with y flipped. For a 100x50 bitmap,
        // (0,0) goes to (0,50) and (1,1) to (100,0).
        Matrix unit = new Matrix((float)bitmap.Width, 0f, 0f, (float)(-bitmap.Height), 0f, (float)bitmap.Height);
        // Matrix.Multiply prepends by default, so the unit mapping is applied before the caller's
        // matrix. The caller's matrix object is changed in place.
        matrix.Multiply(unit);
        PushState();
        pageContent.ConcatMatrix(matrix);
        pageContent.DrawXObject(image);
        PopState();
        float[] elements = matrix.Elements;
        GraphicsNode node = new GraphicsNode();
        node.SetTransform(new TransformMatrix2(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]));
        currentNode.AddChild(node);
        node.AddChild(new ImageMarker());
    }

    /// <summary>
    /// Looks the image up by tag and then by key. On a miss it adds the bitmap once, caches it and
    /// stores the resource's string in bitmap.Tag.
    /// </summary>
    internal override void DrawTagged(object key, string tag, Bitmap bitmap, Matrix matrix)
    {
        if (!taggedImages.ContainsKey(tag))
        {
            taggedImages[tag] = new Dictionary<object, AttributeValue>();
        }
        Dictionary<object, AttributeValue> images = taggedImages[tag];
        AttributeValue image = null;
        if (images != null)
        {
            if (images.ContainsKey(key))
            {
                image = images[key];
            }
            else
            {
                image = imageWriter.AddImage(bitmap, Color.Empty, GetString(ImageCompressionKey));
                images[key] = image;
                bitmap.Tag = image.ToString();
            }
        }
        if (image != null)
        {
            DrawImageReference(image, bitmap, matrix);
        }
    }

    /// <summary>
    /// Writes the text inside a pushed state, using elements 0 to 2 of the current transform and a
    /// y scale that is 1 unless element 3 is zero. For a transform (2,0,0,3,…) it concatenates
    /// (2,0,0,1,0,y). The node afterwards records the font matrix, not this concatenation.
    /// </summary>
    internal override void DrawText(string text, double x, double y)
    {
        PushState();
        double scaleY = 1d;
        if (Transform.Elements[3] == 0f)
        {
            scaleY = 0d;
        }
        pageContent.ConcatMatrix((double)Transform.Elements[0], (double)Transform.Elements[1], (double)Transform.Elements[2], scaleY, 0d, y);
        pageContent.BeginText();
        pageContent.MoveText(x, 0d);
        Matrix fontMatrix = GetCurrentFont().TransformMatrix();
        // Stroke uses rendering mode 1 and FillStroke mode 2, both with the line width taken from
        // Rotation; everything else uses mode 0.
        if (Blend == BlendMode6.Stroke || Blend == BlendMode6.FillStroke)
        {
            pageContent.SetTextRenderingMode(Blend == BlendMode6.FillStroke ? 2 : 1);
            pageContent.SetLineWidth(Rotation);
        }
        else
        {
            pageContent.SetTextRenderingMode(0);
        }
        WriteText(text);
        pageContent.EndText();
        PopState();
        float[] elements = fontMatrix.Elements;
        GraphicsNode node = new GraphicsNode();
        node.SetTransform(new TransformMatrix2(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]));
        currentNode.AddChild(node);
        lastMarker = new TextMarker();
        node.AddChild(lastMarker);
    }

    /// <summary>
    /// Writes the matrix to the content, then mirrors it in the node tree.
    /// </summary>
    internal void ConcatTransform(Matrix matrix)
    {
        pageContent.ConcatMatrix(matrix);
        if (currentNode.GetTransform() == null)
        {
            currentNode.SetTransform(new TransformMatrix2());
        }
        float[] elements = matrix.Elements;
        // A clipped node without children gets a new child holding only this matrix, which keeps
        // the clip and the transform apart. An unclipped one folds the matrix into its own
        // transform. Multiply prepends, so the new matrix applies before the node's existing one.
        if (currentNode.ChildCount() == 0)
        {
            if (currentNode.GetClip() != null)
            {
                GraphicsNode node = new GraphicsNode();
                node.SetTransform(new TransformMatrix2(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]));
                currentNode.AddChild(node);
                currentNode = node;
                return;
            }
            Matrix combined = ToMatrix(currentNode.GetTransform());
            combined.Multiply(matrix);
            float[] combinedElements = combined.Elements;
            currentNode.SetTransform(new TransformMatrix2(combinedElements[0], combinedElements[1], combinedElements[2], combinedElements[3], combinedElements[4], combinedElements[5]));
            return;
        }
        // A node that already has children is left alone. A sibling under the same parent takes
        // its transform combined with the matrix and becomes current, so earlier children keep the
        // old transform.
        GraphicsNode sibling = new GraphicsNode();
        sibling.SetTransform(currentNode.GetTransform().Clone());
        sibling.GetTransform().Multiply(new TransformMatrix2(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]));
        ((GraphicsNode)currentNode.GetParent()).AddChild(sibling);
        currentNode = sibling;
    }

    internal override Matrix CreateMatrix()
    {
        return transform.Clone();
    }

    /// <summary>
    /// Concatenates only the difference between the current and target transforms. From
    /// translate(10,0) to translate(30,0), it writes translate(20,0). The caller's matrix object
    /// then becomes the stored transform.
    /// </summary>
    internal override void ApplyMatrix(Matrix matrix)
    {
        Matrix delta = transform.Clone();
        delta.Invert();
        delta.Multiply(matrix);
        ConcatTransform(delta);
        transform = matrix;
    }

    /// <summary>
    /// The logical transform and the written content receive the same matrix.
    /// </summary>
    internal override void MultiplyTransform(Matrix matrix)
    {
        transform.Multiply(matrix);
        ConcatTransform(matrix);
    }

    /// <summary>
    /// Despite the name, this translates by (x, y) in both the logical transform and the content.
    /// </summary>
    internal override void MoveTo(double x, double y)
    {
        transform.Translate((float)x, (float)y);
        ConcatTransform(new Matrix(1f, 0f, 0f, 1f, (float)x, (float)y));
    }

    internal override void Rotate(double angle)
    {
        // The angle is in radians. Matrix.Rotate takes degrees, and 57.29577951308232 is 180/π, so
        // π/2 becomes 90 degrees and the written matrix is (0,1,-1,0,0,0).
        transform.Rotate((float)(angle * 57.29577951308232));
        ConcatTransform(new Matrix((float)Math.Cos(angle), (float)Math.Sin(angle), (float)(-Math.Sin(angle)), (float)Math.Cos(angle), 0f, 0f));
    }

    /// <summary>
    /// Despite the name, this scales by x and y in both the logical transform and the content.
    /// </summary>
    internal override void LineTo(double x, double y)
    {
        transform.Scale((float)x, (float)y);
        ConcatTransform(new Matrix((float)x, 0f, 0f, (float)y, 0f, 0f));
    }

    /// <summary>
    /// The content matrix places shearY in element 1 and shearX in element 2, matching the logical
    /// Shear call.
    /// </summary>
    internal override void Shear(double shearX, double shearY)
    {
        transform.Shear((float)shearX, (float)shearY);
        ConcatTransform(new Matrix(1f, (float)shearY, (float)shearX, 1f, 0f, 0f));
    }

    /// <summary>
    /// Transforms a clone, so the caller's path is untouched. A null path gives null.
    /// </summary>
    private GraphicsPath TransformPath(Matrix matrix, GraphicsPath path)
    {
        if (path == null)
        {
            return null;
        }
        GraphicsPath result = (GraphicsPath)path.Clone();
        result.Transform(matrix);
        return result;
    }

    private GraphicsPath TransformPath(GraphicsPath path)
    {
        return TransformPath(CreateMatrix(), path);
    }

    internal override void AddPath(GraphicsPath path)
    {
        ClipPath(path);
    }

    /// <summary>
    /// An equal pen is ignored. Otherwise the pen's settings are written to the content before the
    /// base stores it.
    /// </summary>
    internal override void SetOutlinePen(Pen pen)
    {
        if (pen.Equals(OutlinePen))
        {
            return;
        }
        ApplyPenSettings(pen);
        base.SetOutlinePen(pen);
    }

    /// <summary>
    /// Kept so RestoreFillBrush can reapply the brush after a state push.
    /// </summary>
    internal override void SetFill(Brush brush)
    {
        base.SetFill(brush);
        currentBrush = brush;
    }

    /// <summary>
    /// An empty rectangle is ignored. Otherwise the rectangle becomes the clip and the path ends
    /// without painting; the node tree is not updated.
    /// </summary>
    internal void PushClip(RectangleF rect)
    {
        if (rect.IsEmpty)
        {
            return;
        }
        pageContent.MoveTo(rect.Left, rect.Top);
        pageContent.LineTo(rect.Right, rect.Top);
        pageContent.LineTo(rect.Right, rect.Bottom);
        pageContent.LineTo(rect.Left, rect.Bottom);
        pageContent.ClosePath();
        pageContent.Clip();
        pageContent.EndPath();
    }

    /// <summary>
    /// Clips to the path by its own winding rule, saves that rule for RestoreClip and suspends
    /// filling. The first clip on an empty node is stored there; later clips go in a new child node
    /// that becomes current. The path is cloned so later caller changes do not reach the tree.
    /// </summary>
    internal void PushClip(GraphicsPath path)
    {
        if (path == null)
        {
            return;
        }
        bool winding = pageContent.AppendPath(path);
        lastPathWinding = winding;
        pageContent.SuspendFill();
        if (!winding)
        {
            pageContent.ClipEvenOdd();
        }
        else
        {
            pageContent.Clip();
        }
        pageContent.EndPath();
        if (currentNode.ChildCount() == 0 && currentNode.GetClip() == null)
        {
            currentNode.SetClip((GraphicsPath)path.Clone());
            return;
        }
        GraphicsNode node = new GraphicsNode();
        node.SetClip((GraphicsPath)path.Clone());
        currentNode.AddChild(node);
        currentNode = node;
    }

    internal void ClipRectangle(float x, float y, float width, float height)
    {
        GraphicsPath path = new GraphicsPath(FillMode.Winding);
        path.AddRectangle(new RectangleF(x, y, width, height));
        ClipPath(path);
    }

    internal override void SetPenWidth(float width)
    {
        pageContent.SetLineWidth(width);
    }

    /// <summary>
    /// Round becomes 1 and square 2. Flat and every other cap become 0.
    /// </summary>
    internal override void SetLineCap(LineCap cap)
    {
        switch (cap)
        {
            case LineCap.Round:
                pageContent.SetLineCap(1);
                return;
            case LineCap.Square:
                pageContent.SetLineCap(2);
                return;
            default:
                pageContent.SetLineCap(0);
                return;
        }
    }

    /// <summary>
    /// Miter becomes 0 and round 1. Bevel and every other join, including clipped miter, become 2.
    /// </summary>
    internal override void SetLineJoin(LineJoin join)
    {
        switch (join)
        {
            case LineJoin.Miter:
                pageContent.SetLineJoin(0);
                return;
            case LineJoin.Round:
                pageContent.SetLineJoin(1);
                return;
            default:
                pageContent.SetLineJoin(2);
                return;
        }
    }

    internal override void SetMiterLimit(float limit)
    {
        pageContent.SetMiterLimit(limit);
    }

    /// <summary>
    /// Only the pattern and offset are written; the cap and width arguments are ignored.
    /// </summary>
    internal override void SetDashPattern(double[] pattern, double offset, DashCap cap, float width)
    {
        pageContent.SetDash(pattern, offset);
    }

    /// <summary>
    /// Scales each channel to 0–1, so 255 becomes 1.0 and 128 about 0.502. It then sets the
    /// graphics state for the alpha and the same RGB for stroke and fill.
    /// </summary>
    internal override void ApplyBrush(SolidBrush brush)
    {
        Color color = brush.Color;
        float[] components = new float[] { color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f };
        float? alpha = components[3];
        string name;
        if (alphaStates.ContainsKey(alpha))
        {
            name = (string)alphaStates[alpha];
        }
        else
        {
            // New alphas are numbered by table size: the first distinct alpha gets 1 and the
            // second 2, whatever nextAlphaIndex held before.
            nextAlphaIndex = alphaStates.Count + 1;
            name = StringTable5.Lookup(-844868219) + nextAlphaIndex.ToString();
            nextAlphaIndex++;
            alphaStates[alpha] = name;
        }
        pageContent.SetGraphicsState(document.CreateReference(name));
        pageContent.SetStrokeColor((double)components[0], (double)components[1], (double)components[2]);
        pageContent.SetFillColor((double)components[0], (double)components[1], (double)components[2]);
    }

    /// <summary>
    /// Gradient and texture brushes both go through the general pattern overload.
    /// </summary>
    internal override void ApplyBrush(LinearGradientBrush brush)
    {
        ApplyBrush((Brush)brush);
    }

    internal override void ApplyBrush(TextureBrush brush)
    {
        ApplyBrush((Brush)brush);
    }

    /// <summary>
    /// A null brush writes nothing. Otherwise stroke and fill switch to the pattern colour space,
    /// and the pattern is built from the brush under the current logical transform.
    /// </summary>
    internal override void ApplyBrush(Brush brush)
    {
        if (brush != null)
        {
            pageContent.SetStrokeColor(document.CreateReference(StringTable5.Lookup(-845087208)));
            pageContent.SetFillColor(document.CreateReference(StringTable5.Lookup(-845087208)));
            AttributeValue pattern = brushWriter.AddBrush(brush, CreateMatrix(), GetString(ImageCompressionKey));
            pageContent.SetStrokeColor((double[])null, pattern);
            pageContent.SetFillColor(new double[0], pattern);
        }
    }

    /// <summary>
    /// Dispatches on the runtime type, so a solid brush takes the alpha-state route. A null brush
    /// reaches the general overload, which ignores it.
    /// </summary>
    internal void RestoreFillBrush()
    {
        if (currentBrush is SolidBrush)
        {
            ApplyBrush((SolidBrush)currentBrush);
            return;
        }
        if (currentBrush is LinearGradientBrush)
        {
            ApplyBrush((LinearGradientBrush)currentBrush);
            return;
        }
        if (currentBrush is TextureBrush)
        {
            ApplyBrush((TextureBrush)currentBrush);
            return;
        }
        ApplyBrush(currentBrush);
    }

    internal override void WriteComment(string comment)
    {
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-845047070);
    }

    internal Brush CurrentBrush()
    {
        return currentBrush;
    }

    /// <summary>
    /// New bounds drop the tracked clip path.
    /// </summary>
    internal void SetClipBounds(Rectangle bounds)
    {
        clipBounds = bounds;
        clipPath = null;
    }

    /// <summary>
    /// Tracks the clip in transformed coordinates. A second clip is reduced to the intersection of
    /// bounding boxes: (0,0,100,100) and (50,50,100,100) give (50,50,50,50). A null path clears the
    /// tracked clip. PushClip receives the untransformed path, because the content's concatenated
    /// matrix already positions it.
    /// </summary>
    internal void ClipPath(GraphicsPath path)
    {
        GraphicsPath transformed = TransformPath(path);
        if (clipPath != null)
        {
            if (transformed != null)
            {
                RectangleF bounds = clipPath.GetBounds();
                bounds.Intersect(transformed.GetBounds());
                clipPath = new GraphicsPath();
                clipPath.AddRectangle(bounds);
            }
            else
            {
                clipPath = null;
            }
        }
        else
        {
            clipPath = transformed != null ? (GraphicsPath)transformed.Clone() : null;
        }
        PushClip(path);
    }

    /// <summary>
    /// Clears each setting before setting it again, so the setters cannot skip an unchanged value
    /// and everything is rewritten. Resetting the transform to the identity first makes ApplyMatrix
    /// write the whole matrix.
    /// </summary>
    protected void ResetGraphicsState()
    {
        Brush fill = base.GetFill();
        Fill = null;
        SetFill(fill);
        GraphicsPath clip = clipPath;
        AddPath(clip);
        Matrix current = transform;
        transform = new Matrix();
        ApplyMatrix(current);
        Pen pen = GetOutlinePen();
        OutlinePen = null;
        SetOutlinePen(pen);
    }

    internal override void SetEffect(ClipRegion2 font)
    {
        // Runs only when the new font's hash differs from the current one. Encoding falls back to
        // a fixed registry lookup when the font has no languages.
        if (GetCurrentFont().GetHashCode2() != font.GetHashCode2())
        {
            base.SetEffect(font);
            encoding = HandlerRegistry.GetInstance().Get(StringTable5.Lookup(-845045925));
            string[] languages = GetCurrentFont().GetLanguages();
            if (languages != null)
            {
                string name = font.GetName();
                bool subset = ((FontInstance)GetCurrentFont()).IsEmbeddedSubset();
                // A registered name is reused, unless the font's original name equals it. In that
                // case a fresh character map is built and replaces the registered one.
                if (HandlerRegistry.GetInstance().Contains(name))
                {
                    string originalName = ((FontInstance)GetCurrentFont()).GetOriginalName();
                    if (originalName != null && originalName.Equals(name))
                    {
                        Dictionary<string, CodeMapping> mappings = GetCurrentFont().GetCodeMappings();
                        encoding = new CharacterMap(languages, mappings, originalName, subset);
                        HandlerRegistry.GetInstance().Register(originalName, encoding);
                        return;
                    }
                    encoding = HandlerRegistry.GetInstance().Get(name);
                    return;
                }
                Dictionary<string, CodeMapping> codeMappings = GetCurrentFont().GetCodeMappings();
                encoding = new CharacterMap(languages, codeMappings, name, subset);
                HandlerRegistry.GetInstance().Register(name, encoding);
            }
        }
    }

    /// <summary>
    /// Does nothing when error reporting is off. Verbose mode also prints the message, and every
    /// reported message is added to the error list with a prefix.
    /// </summary>
    internal override void ReportError(string message)
    {
        if (!GetBool(ReportErrorsKey))
        {
            return;
        }
        if (Clip.IsVerbose())
        {
            Console.Error.WriteLine(message);
        }
        Clip.GetErrors().Add(new MessageException(StringTable5.Lookup(-845045908) + message));
    }

    internal string GetDocumentName()
    {
        return ContentTextReader.ReadName(this);
    }

    /// <summary>
    /// Selects the font resource and size, then shows the text as glyph IDs or as plain text.
    /// </summary>
    internal override void ApplyEffect(ClipRegion2 effect, string text)
    {
        FontInstance font = (FontInstance)effect;
        string resourceName = fontWriter.ResolveName(font, encoding, GetBool(EmbedFontsKey), GetString(FontEncodingKey));
        Matrix fontMatrix = font.TransformMatrix();
        // The size comes from the descriptor unless font-matrix element 3 is not -1, in which case
        // it is that element negated: -14 gives 14.
        float size = font.GetDescriptor().GetSize();
        if (fontMatrix != null)
        {
            if (fontMatrix.Elements[3] != -1f)
            {
                size = -fontMatrix.Elements[3];
            }
        }
        pageContent.SetFont(document.CreateReference(resourceName), size);
        if (font.GetExtraData() != null && font.GetExtraData().UsesGlyphIds())
        {
            ShowGlyphs(font, text);
            return;
        }
        pageContent.ShowText(text);
    }

    /// <summary>
    /// Maps each UTF-16 code unit through the font's cmap, so a surrogate pair becomes two lookups.
    /// </summary>
    private void ShowGlyphs(FontInstance font, string text)
    {
        FontContext context = font.GetDescriptor().GetFile().CreateContext();
        CmapLookup cmap = FontPatcher.GetCmapTable(font.GetDescriptor(), context);
        int[] glyphs = new int[text.Length];
        for (int i = 0; i < text.Length; i++)
        {
            glyphs[i] = cmap.Map(text[i]);
        }
        pageContent.ShowGlyphs(glyphs);
    }

    public Stream Stream
    {
        get
        {
            return output;
        }
        // Setting a new stream wraps it and reinitializes settings and state, as the constructor
        // does.
        set
        {
            SetOutput(value);
            Initialize();
        }
    }

    /// <summary>
    /// Reports the output length, or 0 before any stream is set.
    /// </summary>
    internal override long GetVersion()
    {
        if (output == null)
        {
            return 0L;
        }
        return output.Length;
    }

    /// <summary>
    /// Glyph-ID fonts take precedence, then cmap-based writing, and every other font goes through
    /// mapped text with the current encoding.
    /// </summary>
    private void WriteText(string text)
    {
        FontInstance font = (FontInstance)GetCurrentFont();
        if (font.GetExtraData() != null)
        {
            if (font.GetExtraData().UsesGlyphIds())
            {
                ApplyEffect(GetCurrentFont(), text);
                return;
            }
        }
        if (font.GetExtraData() != null && font.GetExtraData().UsesCmap())
        {
            FontPatcher.WriteText(GetCurrentFont(), text, encoding, this);
            return;
        }
        FontPatcher.WriteMappedText(GetCurrentFont(), text, encoding, this);
    }
}
