/*
 * Represents one page part together with its resource manager, source stream and directory. An
 * empty page, or a copy of an existing PageContext4, is marked loaded at construction. A page
 * built from a package path opens its stream, derives its directory, and loads package parts and
 * resources. It leaves the XML to LoadDocument, which parses it once and disposes the stream. The
 * appearance overrides build names from the document's current scope and state, and cache them
 * under a key made from the page size.
 */
using System;
using System.IO;

internal sealed partial class PageDocument2 : AppearanceProvider
{
    private string sourcePath;

    private string resolvedPath;

    private Stream stream;

    private string directory;

    private readonly DocumentContext4 context;
    private readonly ResourceManager2 resources;
    private bool loaded;
    private PageDocument2(DocumentContext4 defaultDocument, ResourceManager2 resourceLoader)
    {
        context = defaultDocument;
        resources = resourceLoader;
    }
    /// <summary>
    ///     Create empty document
    /// </summary>
    /// <param name="defaultDocument">Default document</param>
    internal PageDocument2(DocumentContext4 defaultDocument)
        :
        this(defaultDocument, new ResourceManager2())
    {
        // Default width and height for an empty page; loaded is set so LoadDocument does nothing.
        document = new PageContext4(this, context, 793.7f, 1122.52f, string.Empty);
        loaded = true;
    }
    internal PageDocument2(DocumentContext4 defaultDocument, PageContext4 document)
    {
        context = defaultDocument;
        // A page from the same context is reused together with its owner's resource manager. A
        // page from another context is copied into a new PageContext4 with fresh resources.
        this.document = context == document.blvm ? document : new PageContext4(this, context, document);
        if (context != document.blvm)
        {
            resources = new ResourceManager2();
        }
        else
        {
            resources = document.dhkf().resources;
        }

        loaded = true;
    }

    internal PageDocument2(string sourcePath, ResourcePack defaultDoc, string currentFile, DocumentContext4 defaultDocument)
        :
        this(defaultDocument, new ResourceManager2())
    {
        this.sourcePath = sourcePath;
        resolvedPath = XpsParsingHelpers.ResolvePartName(this.sourcePath);
        OpenSource(defaultDoc, currentFile);

        // OpenSource can leave the stream null or empty, and either case aborts construction.
        if (this.stream == null || this.stream.Length == 0)
        {
            throw new ArgumentException($"Can't find the file with path {this.resolvedPath}");
        }

        // The directory is everything before the last backslash, or else before the last slash.
        // "/Docs/1/Pages/1.fpage" gives "/Docs/1/Pages", and a name with neither separator gives
        // an empty string.
        var index = resolvedPath.LastIndexOf('\\');
        if (index == -1)
        {
            index = resolvedPath.LastIndexOf('/');
        }

        this.directory = index == -1 ? string.Empty : resolvedPath.Substring(0, index);

        context.LoadPackageParts(defaultDoc.ektu()[resolvedPath]);
        document = new PageContext4(this, context);

        LoadResources(defaultDoc, defaultDoc.ektw(resolvedPath), context);

    }

    /// <summary>
    /// Tries three locations in turn. First, the resolved part, if the package has it and it is
    /// non-empty. Next, for the first entry whose bjoj text contains "Source", the part name
    /// prefixed with the directory of currentFile. Last, that prefixed path is opened without a
    /// check, leaving the constructor to test the stream.
    /// </summary>
    private void OpenSource(ResourcePack defaultDoc, string currentFile)
    {
        resolvedPath = XpsParsingHelpers.ResolvePartName(sourcePath);
        if (defaultDoc.ektu().fymf(resolvedPath))
        {
            stream = defaultDoc.OpenResourceStream(resolvedPath, null);
            
            if (stream.Length != 0)
            {
                return;
            }
        }

        foreach (ArchiveEntry2 source in defaultDoc.ektu())
        {
            if (source.bjoj().Contains("Source"))
            {
                resolvedPath = Path.GetDirectoryName(currentFile).Replace('\\', '/') + resolvedPath;
                stream = defaultDoc.OpenResourceStream(resolvedPath, null);
                if (stream.Length == 0)
                {
                    break;
                }
                else
                {
                    return;
                }

            }
        }

        resolvedPath = Path.GetDirectoryName(currentFile).Replace('\\', '/') + XpsParsingHelpers.ResolvePartName(sourcePath);
        stream = defaultDoc.OpenResourceStream(resolvedPath, null);

    }

    internal void LoadDocument(bool recursive)
    {

        // Only a page built from a source path reaches the parsing below, since the other
        // constructors set loaded to true.
        if (this.loaded)
        {
            return;
        }

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        XpsParsingHelpers.AppendXmlDeclaration(doc);
        // With XmlResolver set to null, the parser does not fetch external entities or DTDs.
        doc.XmlResolver = null;
        doc.Load(this.stream);
        // With recursive set, the XML is still read and the stream disposed, but the root element
        // is not handed to the page.
        if (!recursive)
        {
            document.__n236484935ec1a399f4929a45(doc.DocumentElement);
        }

        this.loaded = true;
        this.stream.Dispose();
        this.stream = null;
    }


    internal string GetDirectory()
    {
        return this.directory;
    }

    internal string GetSourcePath()
    {
        return this.sourcePath;
    }

    internal void SetSourcePath(string path)
    {
        this.sourcePath = path;
    }

    internal string GetResolvedPath()
    {
        return resolvedPath;
    }

    internal PageContext4 GetRoot()
    {
        return document;
    }
    internal void Accept(IVisitor documentRoot)
    {
        documentRoot.__n83405edca75954ebd553fbc6(this);
        document.__n8d45fdb1f73ef778fcb18512(documentRoot);
        documentRoot.__n7bad749734496909df5a2d3c(this);
    }

   
    internal override XmlConfigCollection LoadAppearanceStream(string urlOrPath, Stream stream)
    {
        return new StreamReaderWrapper(urlOrPath, stream);
    }

    internal override string GetAppearanceName(DocumentContext4 document, XmlConfigCollection fontInfo)
    {
        var prefix = StringTable5.Lookup(-844204427);
        var scope = document.GetCurrentScope();
        // The format is the first table string, the current scope key and the second table string,
        // filled in with the current state key.
        var format = prefix + scope.Key.ToString() + StringTable5.Lookup(-844204541);
        var state = document.GetCurrentState();
        return string.Format(format, state.Key);
    }

    internal override string GetExistingValue(DocumentContext4 document)
    {
        return document.GetOverride(string.Format("Aspose-Font{0}X{1}", GetWidth(), GetHeight()));
    }

    internal override string GetFieldName(DocumentContext4 document)
    {
        var cssText = GetAppearanceName(document, null);
        // The generated name is stored under a key made from width and height, which
        // GetExistingValue reads back, so pages of equal size share one entry.
        document.SetOverride(string.Format("Aspose-Font{0}X{1}", GetWidth(), GetHeight()), cssText);
        return cssText;
    }

    internal override XmlConfigCollection CreateAppearance(DocumentContext4 document, ArchiveEntry2 xObject)
    {
        var fontInfo = ApplyScaleFilters(new StreamReaderWrapper(new IComparableRange[0]), new System.Drawing.SizeF(GetWidth(), GetHeight()));
        // When no filter is named "Print", one extra item is added to the scaled appearance.
        if (!this.filters.ContainsKey("Print"))
        {
            fontInfo.AddItems(new ConfigItemBase[1] { new plm(new ubp.ucb[1] { ubp.ubr.fgcm }) });
        }

        return fontInfo;
    }

    internal void AddResource(WrapperBase resource)
    {
        resources.bqgb(resource);
    }

    internal ResourceManager2 GetResources()
    {
        return resources;
    }

    internal PageDocument2 CloneFor(DocumentContext4 document)
    {
        var newDocument = new PageDocument2(document, this.document);
        if (document != context)
        {
            newDocument.GetRoot().__n3147cdbcc6712b6ebfdc755b(true);
        }

        return newDocument;
    }

    internal float GetHeight()
    {
        if (document != null)
        {
            return document.dhkg();
        }

        return 0;
    }

    internal float GetWidth()
    {
        if (document != null)
        {
            return document.dhki();
        }

        return 0;
    }

    internal override void Reset()
    {
        // The stream stays open when a path-built page never finished LoadDocument, so it is
        // disposed here before resources and the root are reset.
        if (this.stream != null)
        {
            this.stream.Dispose();
        }
        
        resources.bqge();
        this.document.__n304008f24926558e39f94c06();
        base.Reset();
    }
}
