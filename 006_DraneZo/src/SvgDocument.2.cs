using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// SVG Document.
/// </summary>
[ComVisible(true)]
[Scriptable]
[ScriptName("SVGDocument")]
[Flags2(DispatchKind.Document)]
internal sealed class SvgDocument : Annotation3, IEventFactory, IStyleResolver3, IStyleSheetHolder
{
    /// <summary>
    /// The referrer.
    /// </summary>
    private string referrer;

    /// <summary>
    /// The domain.
    /// </summary>
    private string domain;

    /// <summary>
    /// The URL.
    /// </summary>
    private string url;

    /// <summary>
    /// Gets the svg title.
    /// </summary>
    [ScriptName("title")]
    public string Title
    {
        get
        {
            // Only the first node found is used. An empty list or null text gives an empty string,
            // never null.
            SvgElement root = this.RootElement;
            if (root == null)
            {
                return string.Empty;
            }

            NodeList nodes = root.ahkg(StringTable2.GetString2(-1499685694));
            if (nodes.Length == 0)
            {
                return string.Empty;
            }
            else
            {
                return nodes[0].TextContent ?? string.Empty;
            }
        }
    }

    /// <summary>
    /// Gets the referrer of the SVG document.
    /// </summary>
    [ScriptName("referrer")]
    public string Referrer
    {
        get
        {
            return this.referrer;
        }

        private set
        {
            this.referrer = value;
        }
    }

    /// <summary>
    /// Gets the domain of the SVG document.
    /// </summary>
    [ScriptName("domain")]
    public string Domain
    {
        get
        {
            return this.domain;
        }

        private set
        {
            this.domain = value;
        }
    }

    /// <summary>
    /// Gets the URL of the SVG document.
    /// </summary>
    [ScriptName("URL")]
    public string URL
    {
        get
        {
            return this.url;
        }

        private set
        {
            this.url = value;
        }
    }

    /// <summary>
    /// Gets the actual SVG root node.
    /// </summary>
    [ScriptName("rootElement")]
    public SvgElement RootElement
    {
        get
        {
            // The result is null when the document element is missing or is not an SvgElement.
            return this.DocumentElement as SvgElement;
        }
    }

    /// <summary>
    /// Save the SVG Document in a file.
    /// </summary>
    /// <param name="fileName">The file to save to.</param>
    public void Save(FileReference fileName)
    {
        // The format is chosen by the file name's ending, ignoring case. Any other name is saved
        // as plain SVG.
        this.Save(fileName, (fileName.Pathname.EndsWith(StringTable2.GetString2(-1499674053), System.StringComparison.OrdinalIgnoreCase)) ? VectorFormat.SVGZ : VectorFormat.SVG);
    }

    /// <summary>
    /// Save the SVG Document in a file.
    /// </summary>
    /// <param name="fileName">The file name to save to.</param>
    public void Save(string fileName)
    {
        // The current directory is read at call time, so relative names depend on it.
        FileReference file = new FileReference(fileName, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar);
        this.Save(file);
    }

    /// <summary>
    /// Save the SVG Document in an output.
    /// </summary>
    /// <param name="output">The output to save to.</param>
    public void Save(OutputSink output)
    {
        // An output has no name to inspect, so it always defaults to plain SVG.
        this.Save(output, VectorFormat.SVG);
    }

    /// <summary>
    /// Save the SVG Document in a file.
    /// </summary>
    /// <param name="fileName">The file name to save to.</param>
    /// <param name="svgSaveType">Save type.</param>
    public void Save(string fileName, VectorFormat svgSaveType)
    {
        FileReference file = new FileReference(fileName, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar);
        VectorFormat saveType = svgSaveType;
        this.Save(file, saveType);
    }

    /// <summary>
    /// Save the SVG Document in an output.
    /// </summary>
    /// <param name="output">The output to save to.</param>
    /// <param name="svgSaveType">Save type.</param>
    public void Save(OutputSink output, VectorFormat svgSaveType)
    {
        // Only SVG and SVGZ are accepted. Any other value, including an undefined cast, throws
        // before anything is written.
        switch (svgSaveType)
        {
            case VectorFormat.SVG:
                this.Save(output, new SvgOptions());
                return;
            case VectorFormat.SVGZ:
                this.Save(output, new SvgzOptions());
                return;
            default:
                throw new ArgumentOutOfRangeException(StringTable2.GetString2(-1499893736), svgSaveType, string.Format(StringTable2.GetString2(-1499893739), svgSaveType));
        }
    }

    /// <summary>
    /// Save the SVG Document in a file.
    /// </summary>
    /// <param name="fileName">The file name to save to.</param>
    /// <param name="options">The save options.</param>
    public void Save(string fileName, SvgOptions options)
    {
        FileReference file = new FileReference(fileName, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar);
        SvgOptions saveOptions = options;
        this.Save(file, saveOptions);
    }

    /// <summary>
    /// Save the SVG Document in an output.
    /// </summary>
    /// <param name="output">The output to save to.</param>
    /// <param name="options">The save options.</param>
    public void Save(OutputSink output, SvgOptions options)
    {
        // The writer is configured and bound to the output before gazo writes the document. The
        // using block disposes the session even when writing throws.
        SaveSession session = new SaveSession((BrowsingContext)this.Context);
        using (session.gazt(Annotation3.sfr.fanx(this), options))
        {
            DocumentWriter2 writer = session.gazj();
            writer.glad(options.celu());
            writer.gkzb(output);
            FileDocumentSource fileSource = output as FileDocumentSource;

            // A file output takes its name from the file. Other outputs get a name built from the
            // document plus a fixed suffix, which differs from the one used by the compressed
            // overload.
            if (fileSource != null)
            {
                writer.glal(fileSource.hpen);
            }
            else
            {
                writer.glal(Annotation3.sfr.fanx(this), StringTable2.GetString2(-1499674098));
            }

            session.gazo(this);
        }
    }

    /// <summary>
    /// Save the SVG Document in a file.
    /// </summary>
    /// <param name="fileInfo">The file to save to.</param>
    /// <param name="svgSaveType">Type of the SVG save.</param>
    public void Save(FileReference fileInfo, VectorFormat svgSaveType)
    {
        switch (svgSaveType)
        {
            case VectorFormat.SVG:
                this.Save(fileInfo, new SvgOptions());
                return;
            // The argument's static type selects the compressed overload.
            case VectorFormat.SVGZ:
                this.Save(fileInfo, new SvgzOptions());
                return;
            default:
                throw new ArgumentOutOfRangeException(StringTable2.GetString2(-1499893706), svgSaveType, string.Format(StringTable2.GetString2(-1499893739), svgSaveType));
        }
    }

    /// <summary>
    /// Save the SVG Document in a file.
    /// </summary>
    /// <param name="fileInfo">The file to save to.</param>
    /// <param name="options">The save options.</param>
    public void Save(FileReference fileInfo, SvgOptions options)
    {
        this.Save(new FileDocumentSource(fileInfo), options);
    }

    /// <summary>
    /// Save the SVG Document compressed in a file.
    /// </summary>
    /// <param name="fileInfo">The file to save to.</param>
    /// <param name="options">The compressed save options.</param>
    public void Save(FileReference fileInfo, SvgzOptions options)
    {
        this.Save(new FileDocumentSource(fileInfo), options);
    }

    /// <summary>
    /// Save the SVG Document compressed in an output.
    /// </summary>
    /// <param name="output">The output to save to.</param>
    /// <param name="options">The compressed save options.</param>
    public void Save(OutputSink output, SvgzOptions options)
    {
        SaveSession session = new SaveSession((BrowsingContext)this.Context);
        // Unlike the plain path, the compressed session also receives a DefaultResourceProvider.
        using (session.gazt(Annotation3.sfr.fanx(this), options, new DefaultResourceProvider()))
        {
            DocumentWriter2 writer = session.gazj();
            writer.glad(options.cqop());
            writer.gkzb(output);
            FileDocumentSource fileSource = output as FileDocumentSource;

            if (fileSource != null)
            {
                writer.glal(fileSource.hpen);
            }
            else
            {
                writer.glal(Annotation3.sfr.fanx(this), StringTable2.GetString2(-1499674053));
            }

            session.gazo(this);
        }
    }

    /// <summary>
    /// Save the SVG Document compressed in a file.
    /// </summary>
    /// <param name="fileName">The file name to save to.</param>
    /// <param name="options">The compressed save options.</param>
    public void Save(string fileName, SvgzOptions options)
    {
        FileReference file = new FileReference(fileName, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar);
        // The variable is typed as SvgzOptions so the call binds to the compressed overload rather
        // than the plain one.
        SvgzOptions saveOptions = options;
        this.Save(file, saveOptions);
    }

    /// <summary>
    /// Gets the override style of an element, including its presentation attributes.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="pseudoElement">The pseudo element.</param>
    /// <returns>The style declaration.</returns>
    public ICssStyleDeclaration GetOverrideStyle(HtmlElement element, string pseudoElement)
    {
        // The formatter's override style is the base, and presentation attributes are written into
        // that same declaration. Elements that are not Element3 get it unchanged.
        ICssStyleDeclaration style = ((IDocumentFormatter)((BrowsingContext)this.Context).bdjm()).GetOverrideStyle(element, pseudoElement);
        Element3 source = element as Element3;
        if (source != null)
        {
            foreach (ILocalized attribute in source.fnlj())
            {
                // Only attributes carrying the Presentation flag are copied.
                if ((attribute.__nb4a74b57d223d0e3ea361b79() & AttributeFlags.Presentation) == AttributeFlags.Presentation)
                {
                    style.SetProperty(attribute.__n1dfae07775c8e2df5c07f4d2(), attribute.__n05ec4849859ef78c0fdf9dee(), null);
                }
            }
        }

        return style;
    }
}
