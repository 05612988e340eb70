/*
 * Holds the state of one open document: its render context, sheet collection, data source, file
 * and directory paths, format, tag and lazily created options. Both constructors and Reset build a
 * fresh RenderSettings and SheetCollection bound to this session, so both are non-null after
 * either. SaveToFile picks a writer by the runtime type of the data source. SaveToStream gives
 * each sheet its position and maps the format before it dispatches on the owner kind. The
 * remaining members are plain get/set state that other parts of the program read.
 */
using System;
using System.IO;

internal sealed class DocumentSession
{
    /// <summary>Settings that map names to their prefixes.
    /// </summary>
    private RenderSettings m_context;
    /// <summary>The item collection.
    /// </summary>
    private SheetCollection m_contextCollection;
    internal bool isModified;
    /// <summary>The data source.</summary>
    private OwnedItem m_document;
    internal bool isLoaded;
    /// <summary>The document base path.</summary>
    private string m_documentBasePath;
    /// <summary>The options.</summary>
    private NamedItemCollection2 m_documentInformation;
    /// <summary>The tag.</summary>
    private string m_fileHeader;
    /// <summary>The document path.</summary>
    private string m_documentPath = string.Empty;
    internal ColorPalette2 preferences = new ColorPalette2();
    /// <summary>
    /// This initial value is always replaced, because both constructors call InitializeFormat.
    /// </summary>
    internal DataType format = DataType.Version_3_0;

    /// <summary>Initializes a new instance of the <see cref="DocumentSession" /> class.</summary>
    public DocumentSession()
    {
        // The parameterless constructor starts at Version_2_0, not at the Version_3_0 of the field
        // initializer.
        this.InitializeFormat(DataType.Version_2_0);
        this.m_context = new RenderSettings(this, ContextMode.Default);
        this.m_contextCollection = new SheetCollection(this);
    }

    /// <summary>Initializes a new instance of the <see cref="DocumentSession" /> class with the specified format.</summary>
    /// <param name="dataFormat">The format.</param>
    public DocumentSession(DataType dataFormat)
    {
        this.InitializeFormat(dataFormat);
        this.m_context = new RenderSettings(this, ContextMode.Default);
        this.m_contextCollection = new SheetCollection(this);
    }

    /// <summary>
    /// Gets the value stored against the given name, or the name itself.
    /// <param name="namespaceName">The name to look up.</param>
    /// </summary>
    internal string LookupName(string namespaceName)
    {
        // The name is looked up in the context's name map. A missing entry gives null, and the
        // name itself is then returned unchanged.
        string str = (string)this.GetContext().GetNameMap()[(object)namespaceName];
        return str == null ? namespaceName : str;
    }

    public RenderSettings GetContext()
    {
        return this.m_context;
    }

    public void SetContext(RenderSettings context)
    {
        this.m_context = context;
    }

    /// <summary>
    /// Clears all items and the document path.
    /// </summary>
    public void Reset()
    {
        this.m_documentPath = string.Empty;
        this.m_documentBasePath = (string)null;
        // The old collection is emptied before it is dropped. Anything still holding a reference
        // to it sees no items.
        this.m_contextCollection.ClearItems();
        this.m_contextCollection = (SheetCollection)null;
        // A new context and collection are built so the session can be used again at once. The
        // data source is dropped, and GetOrCreateDataSource will then create a new one.
        this.m_context = new RenderSettings(this, ContextMode.Default);
        this.m_contextCollection = new SheetCollection(this);
        this.m_document = (OwnedItem)null;
    }

    internal void Touch()
    {
    }

    /// <summary>Saves the document to the specified physical path.
    /// </summary>
    /// <param name="path">The physical path to save the document.</param>
    /// <param name="document">The data source to save.</param>
    public void SaveToFile(string path, OwnedItem document)
    {
        // ColumnSettings and DocumentWriter sources go to their own loaders together with the
        // path. Any other source is written through SaveToStream into a newly created file, and
        // that file is closed even when saving throws.
        if (document is ColumnSettings)
        {
            this.m_document = document;
            DocumentLoader loader = new DocumentLoader(this, path, (string)null, (ColumnSettings)document);
            loader.Run();
        }
        else if (document is DocumentWriter)
        {
            this.m_document = document;
            PackageLoader packageLoader = new PackageLoader(this, path, (string)null, (DocumentWriter)document);
            packageLoader.Save();
        }
        else
        {
            // File.Create overwrites any existing file at the path.
            FileStream fileStream = File.Create(path);
            try
            {
                this.SaveToStream((Stream)fileStream, document);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
        }
    }

    /// <summary>Saves the document to the specified stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="document">The data source to save.</param>
    public void SaveToStream(Stream stream, OwnedItem document)
    {
        this.m_document = document;
        int index;
        // Before writing, each sheet is given its position, so the indexes match the collection
        // order at save time.
        for (index = 0; index < this.m_contextCollection.Count; ++index)
        {
            Worksheet2 worksheet = this.m_contextCollection[index];
            worksheet.Index(index);
        }
        // The session's format is replaced by the value mapped from the owner kind and the current
        // format. That mapped value is also what OfxWriter receives.
        DataType mapped = ValueTypeMapper.MapValueType(document.GetOwner(), this.format);
        this.SetFormat(mapped);
        // For owner kinds not listed in this switch, nothing is written to the stream, although
        // the format has already been updated.
        switch (document.GetOwner())
        {
            case CellValueKind.Cor:
            case CellValueKind.Cen:
            case CellValueKind.Tet:
            case CellValueKind.Tmf:
                OfxWriter.WriteDocument(this, stream, mapped, document);
                break;
            case CellValueKind.Aaf:
                // The Aaf case casts the source to ColumnSettings and the Package case casts it to
                // DocumentWriter, so the source must be of that type for its kind or the cast
                // throws.
                DocumentLoader loader = new DocumentLoader(this, stream, (string)null, (ColumnSettings)document);
                loader.Run();
                break;
            case CellValueKind.Package:
                PackageLoader packageLoader = new PackageLoader(this, stream, (string)null, (DocumentWriter)document);
                packageLoader.Save();
                break;
        }
    }

    public SheetCollection GetItems()
    {
        return this.m_contextCollection;
    }

    public Cell2 CreateView()
    {
        Cell2 view = new Cell2(this.m_contextCollection);
        view.LinkToWorksheet(this.m_contextCollection, 15);
        return view;
    }

    public FillOpacity CreateExporter()
    {
        return new FillOpacity(this);
    }

    public Cell2 GetItem(int index)
    {
        return this.GetItems().GetLinks()[index];
    }

    public Cell2 GetLastItem()
    {
        return this.m_contextCollection.GetSummary();
    }

    public void AddItem(Cell2 item)
    {
        this.m_contextCollection.dwr(item);
    }

    /// <summary>Gets the document path.
    /// </summary>
    /// <value>The document path.</value>
    public string GetFilePath()
    {
        return this.m_documentPath;
    }

    /// <summary>Sets the document path.</summary>
    /// <param name="value">The value.</param>
    public void SetFilePath(string value)
    {
        this.ApplyFilePath(value);
    }

    private void ApplyFilePath(string value)
    {
        this.m_documentPath = value;
        // Path.GetDirectoryName returns null for a null or root path, and the base path then stays
        // null. Otherwise a backslash is appended; for example C:\data\report.xml gives C:\data\.
        this.m_documentBasePath = Path.GetDirectoryName(value);
        if (this.m_documentBasePath == null)
            return;
        this.m_documentBasePath += "\\";
    }

    internal OwnedItem GetDataSource()
    {
        return this.m_document;
    }

    public OwnedItem GetOrCreateDataSource()
    {
        // Creates an empty OwnedItem on first use, so this getter never returns null, unlike
        // GetDataSource.
        if (this.m_document == null)
            this.m_document = new OwnedItem();
        return this.m_document;
    }

    internal void SetDataSource(OwnedItem document)
    {
        this.m_document = document;
    }

    internal bool IsLoaded()
    {
        return this.isLoaded;
    }

    internal string GetDirectoryPath()
    {
        return this.m_documentBasePath;
    }

    internal void SetDirectoryPath(string path)
    {
        this.m_documentBasePath = path;
    }

    public DataType GetFormat()
    {
        return this.format;
    }

    public void SetFormat(DataType value)
    {
        this.format = value;
    }

    private void InitializeFormat(DataType value)
    {
        this.format = value;
    }

    public NamedItemCollection2 GetOptions()
    {
        // The options collection is created on the first request and the same instance is returned
        // afterwards.
        if (this.m_documentInformation == null)
            this.m_documentInformation = new NamedItemCollection2();
        return this.m_documentInformation;
    }

    public string GetTag()
    {
        return this.m_fileHeader;
    }

    public void SetTag(string fileHeader)
    {
        this.m_fileHeader = fileHeader;
    }
}
