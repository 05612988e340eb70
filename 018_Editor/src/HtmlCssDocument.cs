/*
 * Holds an HTML+CSS document as a root node with a first and a last element child, plus a list of
 * stylesheets, a list of text resources, a doctype value and a per-instance Guid. SerializeTo
 * writes the doctype line and then the tree, after prepending a style or link element to the first
 * element child for each stylesheet and CSS text resource. SaveToFile works out a resource prefix
 * relative to the document's folder, writes the document, then has WriteResources save images,
 * text resources, audio, rule files and stylesheet text into the resource folder. GetImages,
 * GetFonts, GetAudio, GetResources and Dispose walk the same image and audio elements and
 * stylesheet rules. Equality is by reference, while CompareDocuments compares two trees node by
 * node and describes the first difference.
 */
using System;
using System.Collections.Generic;
using System.IO;

using GalnoRas.Editor.HtmlCss.Resources;
using GalnoRas.Editor.HtmlCss.Resources.Audio;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Textual;
using GalnoRas.Editor.HtmlCss.Serialization;

/// <summary>
///   Provides the HTML+CSS native document object model.
/// </summary>
internal sealed partial class HtmlCssDocument : IStringSerializable, IEquatable<HtmlCssDocument>, IAuxDisposable, IDisposable
{
    /// <summary>
    /// Starts as DocTypeInfo.None in both constructors; SerializeTo writes its ToString as the
    /// first output line, and CompareDocuments tests it before comparing trees.
    /// </summary>
    private DocTypeInfo _type;
    /// <summary>
    /// Built once per instance from this document and the last element child, so it is created only
    /// after _body has been assigned.
    /// </summary>
    private readonly NodeReference _resolver;
    /// <summary>
    /// Set once at construction and never changed; GetId and GetHashCode are its only readers here.
    /// </summary>
    private readonly Guid _id;
    /// <summary>
    /// Each stylesheet here becomes an inline or linked element in SerializeTo, is written to its
    /// own file in WriteResources, and has its fonts and images disposed in Dispose.
    /// </summary>
    private readonly CssTextCollection _stylesSheets;
    /// <summary>
    /// The same list object is handed out by GetTextResources, so entries added by callers are what
    /// SerializeTo, WriteResources and Dispose later see.
    /// </summary>
    private readonly List<TextResourceBase> _resources;
    /// <summary>
    /// Becomes true only at the end of a Dispose call that completes; from then on ThrowIfDisposed
    /// throws and later Dispose calls return at once.
    /// </summary>
    private bool _isDisposed;
    /// <summary>
    /// Backing delegate for the Disposed event, changed only through the compare-exchange loops in
    /// the event accessors.
    /// </summary>
    private EventHandler _disposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="HtmlCssDocument"/> class.
    /// </summary>
    internal HtmlCssDocument()
    {
        this._type = DocTypeInfo.None;
        this._tree = new UnsupportedNode();
        this._html = new EncodedTextElement();
        this._body = new SectionElement2();
        this._stylesSheets = new CssTextCollection();
        this._resources = new List<TextResourceBase>();
        ((IBindable)this._tree).BindTo(this);
        // Body is prepended first and html is prepended in front of it, which leaves html as the
        // first element child and body as the last, the layout Create later reads back with
        // FirstElementChild and LastElementChild.
        this._tree.PrependElement(this._body);
        this._tree.PrependElement(this._html);
        // Needs _body to be set, because the reference is built around the last element child.
        this._resolver = new NodeReference(this, this._body);
        this._id = Guid.NewGuid();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="HtmlCssDocument"/> class.
    /// </summary>
    /// <param name="root">
    ///   The root node of the document tree.
    /// </param>
    /// <param name="html">
    ///   The first element child of the root.
    /// </param>
    /// <param name="body">
    ///   The last element child of the root.
    /// </param>
    private HtmlCssDocument(UnsupportedNode root, EncodedTextElement html, SectionElement2 body)
    {
        // Adopts an existing tree instead of building one; the caller has already found html and
        // body inside root.
        this._type = DocTypeInfo.None;
        this._tree = root;
        this._html = html;
        this._body = body;
        this._stylesSheets = new CssTextCollection();
        this._resources = new List<TextResourceBase>();
        this._resolver = new NodeReference(this, this._body);
        this._id = Guid.NewGuid();
        // Instead of binding only the root as the public constructor does, the whole existing
        // subtree is passed with this document to UpdateSubtree.
        NodeWrapper.UpdateSubtree(this._tree, this);
    }

    /// <summary>
    /// Creates a new instance of the <see cref="HtmlCssDocument"/> class.
    /// </summary>
    /// <param name="node">
    ///   The root node to build the document from.
    /// </param>
    /// <returns>
    ///   The created HTML+CSS document.
    /// </returns>
    internal static HtmlCssDocument Create(UnsupportedNode node)
    {
        if (node == null)
        {
            throw new ArgumentNullException(nameof(node));
        }

        // Only the presence of children is tested; a root whose first or last element child has
        // another type passes here and fails at the casts below with InvalidCastException.
        if (!node.HasChildNodes())
        {
            throw new ArgumentException(
                "The node must be an instance of the DocumentTree class.",
                nameof(node));
        }

        // With a single element child, the first and last element child are the same node, so that
        // node would have to be usable as both types.
        var html = (EncodedTextElement)node.FirstElementChild();
        var body = (SectionElement2)node.LastElementChild();
        return new HtmlCssDocument(node, html, body);
    }

    /// <summary>
    /// Gets unique ID of this document instance.
    /// </summary>
    /// <returns>
    ///   A unique <see cref="Guid"/> value of this document instance.
    /// </returns>
    public Guid GetId()
    {
        // Has no disposal check, so the ID and the hash code built from it stay readable after
        // Dispose.
        return this._id;
    }

    /// <summary>
    /// Gets the type of the current HTML+CSS resource.
    /// </summary>
    internal DocTypeInfo GetDocumentType()
    {
        this.ThrowIfDisposed();
        return this._type;
    }

    /// <summary>
    /// Sets the type of the current HTML+CSS resource.
    /// </summary>
    internal void SetDocumentType(DocTypeInfo value)
    {
        this.ThrowIfDisposed();
        this._type = value;
    }

    /// <summary>
    /// Gets the root of the HTML+CSS document tree.
    /// </summary>
    internal UnsupportedNode GetTree()
    {
        this.ThrowIfDisposed();
        return this._tree;
    }

    /// <summary>
    /// Gets the first element child of the root.
    /// </summary>
    internal EncodedTextElement GetElementFactory()
    {
        this.ThrowIfDisposed();
        return this._html;
    }

    /// <summary>
    /// Gets the last element child of the root.
    /// </summary>
    internal SectionElement2 GetStyleFactory()
    {
        this.ThrowIfDisposed();
        return this._body;
    }

    /// <summary>
    /// Gets a value indicating whether the child of the last root element is a <c>wbr</c> element.
    /// </summary>
    internal bool IsCssRoot()
    {
        // Goes through GetStyleFactory, so it throws once disposed; when the last element child
        // has no children, FirstChild gives nothing and the type test yields false.
        return this.GetStyleFactory().FirstChild() is WbrElement;
    }

    /// <summary>
    /// Gets the node reference of this document.
    /// </summary>
    internal NodeReference GetResolver()
    {
        this.ThrowIfDisposed();
        return this._resolver;
    }

    /// <summary>
    /// Gets the stylesheets of this document.
    /// </summary>
    internal CssTextCollection GetSheets()
    {
        this.ThrowIfDisposed();
        return this._stylesSheets;
    }

    /// <summary>
    ///   Gets a list of all the textual resources associated with the current
    ///   <see cref="HtmlCssDocument"/> instance.
    /// </summary>
    internal List<TextResourceBase> GetTextResources()
    {
        this.ThrowIfDisposed();
        // Returns the live list rather than a copy.
        return this._resources;
    }

    /// <summary>
    ///   Gets the textual resources that are CSS texts.
    /// </summary>
    internal List<CssText> GetCssTexts()
    {
        this.ThrowIfDisposed();
        // A new list is built on each call, keeping the order of the resource list; when no
        // resource is a CssText the result is empty, not null.
        var css = new List<CssText>();
        foreach (var resource in this._resources)
        {
            var text = resource as CssText;
            if (text != null)
            {
                css.Add(text);
            }
        }

        return css;
    }

    /// <summary>
    /// Gets a list of all the descendant nodes.
    /// </summary>
    internal List<NodeWrapper> GetNodes()
    {
        this.ThrowIfDisposed();
        return this._tree.GetDescendants();
    }

    /// <summary>
    /// Serializes this HTML+CSS document to a string.
    /// </summary>
    public string Serialize(ISerializationOptions settings)
    {
        this.ThrowIfDisposed();

        if (settings == null)
        {
            throw new ArgumentNullException(nameof(settings));
        }

        // The builder comes from a pool, and Release hands back the text as the return value; the
        // writer is closed before Release so nothing is still being written to the builder.
        var builder = StringBuilderPool.Acquire();
        using (var writer = new StringWriter(builder))
        {
            this.SerializeTo(settings, writer);
        }

        return StringBuilderPool.Release(builder);
    }

    /// <summary>
    /// Serializes this HTML+CSS document to the given writer.
    /// </summary>
    public void SerializeTo(ISerializationOptions settings, TextWriter writer)
    {
        this.ThrowIfDisposed();

        if (settings == null)
        {
            throw new ArgumentNullException(nameof(settings));
        }

        if (writer == null)
        {
            throw new ArgumentNullException(nameof(writer));
        }

        // Collects every element this call prepends, so they can be handled once the tree has been
        // written; its capacity is the stylesheet count.
        var resources = new List<HtmlNode>(this._stylesSheets.Count);
        LinkElement link;
        TextType type;

        if (this._stylesSheets != null && this._stylesSheets.Count > 0)
        {
            // The option picks between embedding each sheet's CSS text in a MetaElement3 and
            // pointing at an external file with a LinkElement.
            if (settings.IsDocumentStructEnabled())
            {
                foreach (CssStylesheet styleSheet in this._stylesSheets)
                {
                    // Each prepend puts the new element in front, so with sheets A then B, B's
                    // element ends up ahead of A's in the first element child.
                    var style = this.GetElementFactory().PrependElement(new MetaElement3());
                    style.SetText(styleSheet.ToCssText(settings).TextContent);
                    resources.Add(style);
                }
            }
            else
            {
                foreach (CssStylesheet styleSheet in this._stylesSheets)
                {
                    // The link's third attribute gets the CSS MIME code and its first gets plain
                    // concatenation; for example, a directory name "res/" and a source name
                    // "a.css" give "res/a.css".
                    link = this.GetElementFactory().PrependElement(new LinkElement());
                    link.SecondAttribute(StringResolver.Resolve(-1069102156));
                    type = TextType.Css;
                    link.ThirdAttribute(type.MimeCode);
                    // The same source name is the file name WriteResources later gives the sheet's
                    // serialized text, so the link points at that file.
                    link.FirstAttribute(string.Concat(settings.GetDirectoryName(), styleSheet.GetSourceName()));
                    resources.Add(link);
                }
            }
        }

        // Only text resources whose Type equals TextType.Css produce elements; every other text
        // resource is skipped here but still saved by WriteResources.
        if (!CollectionHelpers.IsEmpty(this.GetTextResources()))
        {
            if (settings.IsDocumentStructEnabled())
            {
                foreach (var item in this.GetTextResources())
                {
                    type = item.Type;
                    if (type.Equals(TextType.Css))
                    {
                        var style = this.GetElementFactory().PrependElement(new MetaElement3());
                        style.SetText(item.TextContent);
                        resources.Add(style);
                    }
                }
            }
            else
            {
                foreach (var item in this.GetTextResources())
                {
                    type = item.Type;
                    if (type.Equals(TextType.Css))
                    {
                        link = this.GetElementFactory().PrependElement(new LinkElement());
                        link.SecondAttribute(StringResolver.Resolve(-1069102156));
                        type = TextType.Css;
                        link.ThirdAttribute(type.MimeCode);
                        // FilenameWithExtension is also the name WriteResources uses when it saves
                        // the resource, which ties this link to that file.
                        link.FirstAttribute(string.Concat(settings.GetDirectoryName(), item.FilenameWithExtension));
                        resources.Add(link);
                    }
                }
            }
        }

        // The doctype line is written before the tree.
        writer.WriteLine(this._type.ToString());

        // The tree now contains the elements prepended above, so they appear in the output.
        this._tree.SerializeTo(settings, writer);

        // Runs only after the tree has been written; if tree serialization throws, this loop is
        // not reached.
        foreach (var item in resources)
        {
            ((NodeWrapper)item).As();
        }
    }

    /// <summary>
    /// Save this HTML+CSS document.
    /// External resources are saved separately in to a generated folder
    /// next to the given file path.
    /// </summary>
    internal void SaveAsPackage(string path)
    {
        this.ThrowIfDisposed();

        if (path == null)
        {
            throw new ArgumentNullException(nameof(path));
        }

        // Checks run in order: null gives ArgumentNullException, while blank text and an invalid
        // path each give ArgumentException.
        if (StringHelpers.IsBlank(path))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069102256), nameof(path));
        }

        if (!PathChecks.IsValidPath(path))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069102326), nameof(path));
        }

        // For example, "C:\docs\page.html" yields the name "page" and the folder "C:\docs"; the
        // resource folder becomes "page_" followed by the resolved suffix, placed under "C:\docs".
        var filename = Path.GetFileNameWithoutExtension(path);
        var dir = Path.GetDirectoryName(path);
        // Path.GetDirectoryName returns null for a root path such as "C:\", which leaves nowhere
        // to put the resource folder.
        if (dir == null)
        {
            throw new ArgumentException("Directory is not valid.", nameof(dir));
        }

        var resourcesDirectory = string.Format(
            "{0}_{1}",
            filename,
            StringResolver.Resolve(-1069102423));
        var resourcesFullPath = Path.Combine(dir, resourcesDirectory);

        // SaveToFile also creates the folder when missing, so this step only matters for when the
        // folder appears relative to the document file.
        if (!Directory.Exists(resourcesFullPath))
        {
            Directory.CreateDirectory(resourcesFullPath);
        }

        // Passes the full combined path, so SaveToFile sees the folder as inside the document's
        // directory.
        this.SaveToFile(path, resourcesFullPath);
    }

    /// <summary>
    /// Save this HTML+CSS document.
    /// External resources are saved separately in to the given folder.
    /// </summary>
    /// <param name="documentPath">
    ///   Full path to the document being saved.
    /// </param>
    /// <param name="resourcesDirectory">
    ///   Directory name to save HTML+CSS resources to.
    /// </param>
    internal void SaveToFile(string documentPath, string resourcesDirectory)
    {
        this.ThrowIfDisposed();

        if (documentPath == null)
        {
            throw new ArgumentNullException(nameof(documentPath));
        }

        // Both paths are checked the same way, null, then blank, then valid, before anything is
        // written.
        if (StringHelpers.IsBlank(documentPath))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069102256), nameof(documentPath));
        }

        if (!PathChecks.IsValidPath(documentPath))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069102526), nameof(documentPath));
        }

        if (resourcesDirectory == null)
        {
            throw new ArgumentNullException(nameof(resourcesDirectory));
        }

        if (StringHelpers.IsBlank(resourcesDirectory))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069102586), nameof(resourcesDirectory));
        }

        if (!PathChecks.IsValidPath(resourcesDirectory))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069102539), nameof(resourcesDirectory));
        }

        // doc is the folder of the fully resolved document path; trailing slashes are trimmed from
        // both paths so the comparisons below see consistent strings.
        var doc = Path.GetDirectoryName(Path.GetFullPath(documentPath).TrimEnd('\\', '/'));
        const string sep = "\\";
        var res = Path.GetFullPath(resourcesDirectory).TrimEnd('\\', '/');
        string prefixRes;
        // Three cases: same folder gives an empty prefix; a folder inside doc gives a relative
        // prefix; any other folder gives its absolute path. For example, doc "C:\docs" with res
        // "C:\docs\page_files" gives "page_files\", and "D:\res" gives "D:\res\".
        if (doc.Equals(res, StringComparison.OrdinalIgnoreCase))
        {
            prefixRes = string.Empty;
        }
        else if (PathChecks.IsWithinDirectory(doc, res))
        {
            // Cutting doc's length off res leaves "\page_files", and TrimStart removes the leading
            // backslash before the separator is appended.
            prefixRes = res.Substring(doc.Length).TrimStart('\\') + sep;
        }
        else
        {
            prefixRes = res + sep;
        }

        // Backslashes become forward slashes, so "page_files\" becomes "page_files/".
        prefixRes = prefixRes.Replace('\\', '/');

        // Minimum output settings
        var output = new FormatOptions();
        output.SetSuffixEnabled(false);
        output.SetSuffixText(string.Empty);
        output.SetPrefixEnabled(false);
        output.SetPrefixText(string.Empty);
        output.SetSeparatorEnabled(false);
        output.SetSeparatorText(prefixRes);
        output.SetTerminatorEnabled(false);
        output.SetTerminatorText(prefixRes);
        output.SetInnerQuote(QuoteType.SingleQuote);
        output.SetOuterQuote(QuoteType.DoubleQuote);
        output.SetWriter(TextCase.Lower);
        output.SetCompact(true);
        output.SetMinify(false);

        // Append is false, so an existing file at this path is overwritten; the document is
        // written before the resource folder is created.
        using (var writer = new StreamWriter(documentPath, false))
        {
            this.SerializeTo(output, writer);
        }

        // Covers callers that call SaveToFile directly without SaveAsPackage having created the
        // folder.
        if (!Directory.Exists(res))
        {
            Directory.CreateDirectory(res);
        }

        // The string as given is passed on, so a relative folder resolves against the process's
        // current directory there, as it did in GetFullPath above.
        this.WriteResources(resourcesDirectory, output);
    }

    /// <summary>
    ///   Gets a list of all the image resources associated with the
    ///   <see cref="HtmlCssDocument"/> instance.
    /// </summary>
    internal List<IImageResource> GetImages()
    {
        this.ThrowIfDisposed();
        var images = new List<IImageResource>();

        // Image Resources
        var imgs =
            this.GetTree().FindElementsByTag(StringResolver.Resolve(-1069087629)).ConvertAll<ImageElement2>(node => (ImageElement2)node);
        foreach (var img in imgs)
        {
            if (img.GetResource() != null)
            {
                // Duplicates among tag images are dropped with ImageEquality.AreImagesEqual by
                // scanning the whole list, so three elements sharing one image add it once.
                var exists = false;
                foreach (var item in images)
                {
                    if (ImageEquality.AreImagesEqual(item, img.GetResource()))
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    images.Add(img.GetResource());
                }
            }
        }

        // Without stylesheets only the tag images are returned.
        if (this.GetSheets() == null || this.GetSheets().Count == 0)
        {
            return images;
        }

        // Stylesheet Images
        foreach (CssStylesheet styleSheet in this.GetSheets())
        {
            if (styleSheet == null)
            {
                continue;
            }

            foreach (Element2 rule in styleSheet)
            {
                var block = rule as StyleBlock;
                if (block == null)
                {
                    continue;
                }

                // Images taken from rules are added without the duplicate check, so an image used
                // by both an element and a rule can appear twice.
                foreach (IOptionalValue cssValue in block.GetContents())
                {
                    // The branches run in order: a list-style image, then a list style's nested
                    // image, then background image values, then a background style's position
                    // images; the first match handles the value.
                    var listImage = cssValue as ListStyleImage;
                    if (listImage != null && listImage.GetImage() != null)
                    {
                        images.Add(listImage.GetImage());
                    }
                    else
                    {
                        var listStyle = cssValue as ListStyle;
                        // The inner image object from ListStyle.GetImage is used directly, and
                        // only its own image is checked for null.
                        if (listStyle != null && listStyle.GetImage().GetImage() != null)
                        {
                            images.Add(listStyle.GetImage().GetImage());
                        }
                        else
                        {
                            var background = cssValue as BackgroundImageValue;
                            if (background != null)
                            {
                                // Only entries that are IImageResource are kept; other IImage
                                // entries are skipped.
                                foreach (IImage property in background.GetImages())
                                {
                                    var image = property as IImageResource;
                                    if (image != null)
                                    {
                                        images.Add(image);
                                    }
                                }

                                // A background image value is fully handled, so the
                                // BackgroundStyle test is skipped for it.
                                continue;
                            }

                            var backgroundStyle = cssValue as BackgroundStyle;
                            if (backgroundStyle != null)
                            {
                                foreach (IImage property in backgroundStyle.GetPosition().GetImages())
                                {
                                    var image = property as IImageResource;
                                    if (image != null)
                                    {
                                        images.Add(image);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return images;
    }

    /// <summary>
    ///   Gets a list of all the font resources associated with the document.
    /// </summary>
    internal List<FontResourceBase> GetFonts()
    {
        this.ThrowIfDisposed();
        var fonts = new List<FontResourceBase>();

        // Without stylesheets the result is an empty list.
        if (this.GetSheets() == null || this.GetSheets().Count == 0)
        {
            return fonts;
        }

        foreach (CssStylesheet styleSheet in this.GetSheets())
        {
            if (styleSheet == null)
            {
                continue;
            }

            foreach (Element2 rule in styleSheet)
            {
                // Only FontFaceRule rules contribute, and their font resources are added in order
                // without any duplicate check.
                var fontFaceRule = rule as FontFaceRule;
                if (fontFaceRule == null)
                {
                    continue;
                }

                foreach (FontResourceBase fontResource in fontFaceRule.GetFontResources())
                {
                    fonts.Add(fontResource);
                }
            }
        }

        return fonts;
    }

    /// <summary>
    ///   Gets a list of all the MP3 audio resources associated with the document.
    /// </summary>
    internal List<Mp3Audio> GetAudio()
    {
        this.ThrowIfDisposed();
        var audios = new List<Mp3Audio>();

        // Elements found by the resolved tag are cast to AudioElement, and a found element of
        // another type makes the cast throw.
        var bgsound = this.GetTree().FindElementsByTag(StringResolver.Resolve(-1069101682)).ConvertAll<AudioElement>(node => (AudioElement)node);
        foreach (var b in bgsound)
        {
            if (b.GetAudio() != null)
            {
                // Audio is de-duplicated with Equals, so three elements where two hold equal audio
                // give two entries.
                var exists = false;
                foreach (var item in audios)
                {
                    if (item.Equals(b.GetAudio()))
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    audios.Add(b.GetAudio());
                }
            }
        }

        return audios;
    }

    /// <summary>
    /// Gets a list of all resources associated with this document.
    /// </summary>
    internal List<IHtmlResource> GetResources(string documentName)
    {
        this.ThrowIfDisposed();
        var resources = new List<IHtmlResource>();

        // Image Resources
        var imgs =
            this.GetTree().FindElementsByTag(StringResolver.Resolve(-1069087629)).ConvertAll<ImageElement2>(node => (ImageElement2)node);
        foreach (var img in imgs)
        {
            if (img.GetResource() != null)
            {
                resources.Add(img.GetResource());
            }
        }

        // Without stylesheets, audio is gathered here before the method returns.
        if (this.GetSheets() == null || this.GetSheets().Count == 0)
        {
            foreach (var mp3Audio in this.GetAudio())
            {
                resources.Add(mp3Audio);
            }

            // Both exits end with the audio list, so audio is always last in the result.
            return resources;
        }

        // Stylesheet Resources
        foreach (CssStylesheet styleSheet in this.GetSheets())
        {
            if (styleSheet == null)
            {
                continue;
            }

            foreach (Element2 rule in styleSheet)
            {
                var fontFaceRule = rule as FontFaceRule;
                if (fontFaceRule != null)
                {
                    foreach (FontResourceBase fontResource in fontFaceRule.GetFontResources())
                    {
                        resources.Add(fontResource);
                    }

                    // A font-face rule is fully handled, so the style-block checks are skipped for
                    // it.
                    continue;
                }

                var block = rule as StyleBlock;
                if (block == null)
                {
                    continue;
                }

                foreach (IOptionalValue cssValue in block.GetContents())
                {
                    var listImage = cssValue as ListStyleImage;
                    if (listImage != null && listImage.GetImage() != null)
                    {
                        resources.Add(listImage.GetImage());
                    }
                    else
                    {
                        var listStyle = cssValue as ListStyle;
                        if (listStyle != null && listStyle.GetImage().GetImage() != null)
                        {
                            resources.Add(listStyle.GetImage().GetImage());
                        }
                        else
                        {
                            var background = cssValue as BackgroundImageValue;
                            if (background != null)
                            {
                                foreach (IImage property in background.GetImages())
                                {
                                    var image = property as IImageResource;
                                    if (image != null)
                                    {
                                        resources.Add(image);
                                    }
                                }

                                continue;
                            }

                            var backgroundStyle = cssValue as BackgroundStyle;
                            if (backgroundStyle != null)
                            {
                                foreach (IImage property in backgroundStyle.GetPosition().GetImages())
                                {
                                    var image = property as IImageResource;
                                    if (image != null)
                                    {
                                        resources.Add(image);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A fresh options object per sheet carries documentName as prefix and suffix text,
            // with both flags off; documentName is read only here, so it has no effect when there
            // are no stylesheets.
            var sb = new FormatOptions();
            sb.SetSuffixEnabled(false);
            sb.SetPrefixEnabled(false);
            sb.SetSuffixText(documentName);
            sb.SetPrefixText(documentName);
            var content = styleSheet.Serialize(sb);
            // The CssText is built new on each call from the sheet's source name and serialized
            // text, encoded as UTF-8, and is not added to _resources.
            var cssText = new CssText(
                styleSheet.GetSourceName(),
                content,
                System.Text.Encoding.UTF8);
            resources.Add(cssText);
        }

        foreach (var mp3Audio in this.GetAudio())
        {
            resources.Add(mp3Audio);
        }

        return resources;
    }

    /// <summary>
    /// Save all resources associated with this document.
    /// </summary>
    internal void WriteResources(string directory, FormatOptions output)
    {
        this.ThrowIfDisposed();

        // Image Resources
        var imgs =
            this.GetTree().FindElementsByTag(StringResolver.Resolve(-1069087629)).ConvertAll<ImageElement2>(node => (ImageElement2)node);
        // Files are named by FilenameWithExtension inside the given folder, so two resources with
        // the same name write to the same path.
        foreach (var img in imgs)
        {
            if (img.GetResource() != null)
            {
                img.GetResource().Save(Path.Combine(directory, img.GetResource().FilenameWithExtension));
            }
        }

        // Every text resource is saved, whatever its type, under the same name SerializeTo used
        // for CSS links.
        foreach (var text in this.GetTextResources())
        {
            text.Save(Path.Combine(directory, text.FilenameWithExtension));
        }

        foreach (var mp3Audio in this.GetAudio())
        {
            mp3Audio.Save(Path.Combine(directory, mp3Audio.FilenameWithExtension));
        }

        // Without stylesheets nothing more is written.
        if (this.GetSheets() == null || this.GetSheets().Count == 0)
        {
            return;
        }

        // Stylesheet Resources
        foreach (CssStylesheet styleSheet in this.GetSheets())
        {
            if (styleSheet == null)
            {
                continue;
            }

            foreach (Element2 rule in styleSheet)
            {
                FontFaceRule fontFaceRule;
                StyleSheetBlock sheetBlock;
                StyleBlock block;
                CompositeNode composite;
                // The first matching test wins, so a rule that matches several of these types is
                // handled by the earliest one.
                if ((fontFaceRule = rule as FontFaceRule) != null)
                {
                    FileExporter.SaveFiles(fontFaceRule, directory);
                }
                else if ((sheetBlock = rule as StyleSheetBlock) != null)
                {
                    FileExporter.SaveFiles(sheetBlock, directory);
                }
                else if ((block = rule as StyleBlock) != null)
                {
                    FileExporter.SaveFiles(block.GetContents(), directory);
                }
                else if ((composite = rule as CompositeNode) != null)
                {
                    FileExporter.SaveFiles(composite, directory);
                }
                else if (!(rule is CharsetRule) && !(rule is NamespaceRule) && !(rule is PageRule2))
                {
                    throw new InvalidOperationException("Unknown instance of the IStylable type: " + rule.GetType());
                }
            }

            // The sheet file takes its source name, the same name the link attribute uses in
            // SerializeTo, and is overwritten if it exists.
            var writer = new StreamWriter(Path.Combine(directory, styleSheet.GetSourceName()), false);
            // try/finally closes the writer even when serialization throws, so the file handle is
            // released.
            try
            {
                styleSheet.SerializeTo(output, writer);
            }
            finally
            {
                writer.Dispose();
            }
        }
    }

    /// <summary>
    /// Determines whether the specified <see cref="HtmlCssDocument"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">
    ///   The <see cref="HtmlCssDocument"/> to compare with this instance.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="HtmlCssDocument"/> is equal to this instance;
    ///   otherwise, <c>false</c>.
    /// </returns>
    public bool Equals(HtmlCssDocument obj)
    {
        // The == operator compares references, so two documents with identical content are not
        // equal; CompareDocuments is the structural comparison.
        return this == obj;
    }

    /// <summary>
    ///   Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">
    ///   The object to compare with this instance.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the specified object is equal to this instance;
    ///   otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Any object that is not a HtmlCssDocument gives false; otherwise this comes down to the
        // same reference test.
        return obj is HtmlCssDocument && this.Equals((HtmlCssDocument)obj);
    }

    /// <summary>
    ///   Determines whether the two specified HTML+CSS documents are equal.
    /// </summary>
    /// <param name="x">
    ///   The first <see cref="HtmlCssDocument"/> to compare.
    /// </param>
    /// <param name="y">
    ///   The second <see cref="HtmlCssDocument"/> to compare.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the two specified objects are equal;
    ///   otherwise, <c>false</c>.
    /// </returns>
    public static bool operator ==(HtmlCssDocument x, HtmlCssDocument y)
    {
        return ReferenceEquals(x, y);
    }

    /// <summary>
    ///   Determines whether the two specified HTML+CSS documents are not equal.
    /// </summary>
    /// <param name="x">
    ///   The first <see cref="HtmlCssDocument"/> to compare.
    /// </param>
    /// <param name="y">
    ///   The second <see cref="HtmlCssDocument"/> to compare.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the two specified objects are not equal;
    ///   otherwise, <c>false</c>.
    /// </returns>
    public static bool operator !=(HtmlCssDocument x, HtmlCssDocument y)
    {
        return !(x == y);
    }

    /// <summary>
    ///   Returns a hash code for this <see cref="HtmlCssDocument"/> instance.
    /// </summary>
    /// <returns>
    ///   A hash code for this document.
    /// </returns>
    public override int GetHashCode()
    {
        // Fits identity equality, since equal instances are the same object and share one Guid; it
        // keeps working after disposal because GetId does not check.
        return this.GetId().GetHashCode();
    }

    /// <summary>
    ///   Gets a <see cref="KeyValuePair{TKey,TValue}"/> of <see cref="bool"/> and
    ///   <see cref="string"/> that determines whether two specified HTML+CSS documents
    ///   are equal, and if not, describes the first difference.
    /// </summary>
    /// <param name="x">
    ///   The first <see cref="HtmlCssDocument"/> to compare.
    /// </param>
    /// <param name="y">
    ///   The second <see cref="HtmlCssDocument"/> to compare.
    /// </param>
    /// <returns>
    ///   A <see cref="KeyValuePair{TKey,TValue}"/> of <see cref="bool"/> and
    ///   <see cref="string"/> that determines whether two specified HTML+CSS documents
    ///   are equal, and if not, the description of the first difference.
    /// </returns>
    public static KeyValuePair<bool, string> CompareDocuments(HtmlCssDocument x, HtmlCssDocument y)
    {
        // Reference test: the same instance, or both null, counts as equal with no message.
        if (x == y)
        {
            return new KeyValuePair<bool, string>(true, null);
        }

        if (x == null || y == null)
        {
            return new KeyValuePair<bool, string>(false, "Expected not null value but was still null?");
        }

        // GetDocumentType throws ObjectDisposedException if either document has been disposed.
        if (x.GetDocumentType() != y.GetDocumentType())
        {
            return new KeyValuePair<bool, string>(false, "DocumentType does not match.");
        }

        // The trees are compared from their roots, depth first.
        return GetEqualityDifference(
            x.GetTree(),
            y.GetTree());
    }

    /// <summary>
    ///   Compares two nodes and their subtrees and describes the first difference.
    /// </summary>
    private static KeyValuePair<bool, string> GetEqualityDifference(
        NodeWrapper x,
        NodeWrapper y)
    {
        if (ReferenceEquals(x, y))
        {
            return new KeyValuePair<bool, string>(true, null);
        }

        if (x == null || y == null)
        {
            return new KeyValuePair<bool, string>(false, StringResolver.Resolve(-1069101806));
        }

        // Runtime types must match exactly, so a subclass compared with its base type is reported
        // as different.
        var xNodeType = x.GetType();
        var yNodeType = y.GetType();
        if (xNodeType != yNodeType)
        {
            return new KeyValuePair<bool, string>(
                false,
                string.Format(
                    "Node types do not match. It is possible that actual node is of a different type than expected." + "\r\n" + "Expected: {0}, Actual: {1}",
                    xNodeType.FullName,
                    yNodeType.FullName));
        }

        // Named CSS values are decided by their own Equals, and the message reports the text of
        // both.
        if (x is NamedCssValue)
        {
            var xNode = (NamedCssValue)(object)x;
            var yNode = (NamedCssValue)(object)y;

            if (xNode.Equals(yNode))
            {
                return new KeyValuePair<bool, string>(true, null);
            }

            return new KeyValuePair<bool, string>(
                false,
                string.Format(
                    "Different text in the {0} node. It is possible that actual node is of a different type than expected." + "\r\n" + "Expected: {1}, Actual: {2}",
                    xNode.GetType().FullName,
                    xNode.GetText(),
                    yNode.GetText()));
        }

        if (x is HtmlNode)
        {
            var xElement = (HtmlNode)(object)x;
            var yElement = (HtmlNode)(object)y;

            // Tag names are compared ordinally, so differences in case count.
            if (!xElement.GetTagName().Equals(yElement.GetTagName(), StringComparison.Ordinal))
            {
                return new KeyValuePair<bool, string>(
                    false,
                    string.Format(StringResolver.Resolve(-1069102072), xElement.GetTagName(), yElement.GetTagName()));
            }

            // Only x's IsApplicableTo is called, so swapping the arguments can change the result.
            if (xElement is IApplicable)
            {
                if (!((IApplicable)xElement).IsApplicableTo(yElement))
                {
                    return new KeyValuePair<bool, string>(
                        false,
                        string.Format(
                            StringResolver.Resolve(-1069101117),
                            xElement.GetTagName(),
                            xElement.GetAttributes().Serialize(new FormatOptions()),
                            yElement.GetAttributes().Serialize(new FormatOptions())));
                }
            }
            else if (!AttributeCollection.AreEqual(xElement.GetAttributes(), yElement.GetAttributes()))
            {
                return new KeyValuePair<bool, string>(
                    false,
                    string.Format(
                        StringResolver.Resolve(-1069101236),
                        xElement.GetTagName(),
                        xElement.GetAttributes().Serialize(new FormatOptions()),
                        yElement.GetAttributes().Serialize(new FormatOptions())));
            }

            // A StyleBase node counts as equal once tag and attributes match; its children are not
            // compared.
            if (xElement is StyleBase)
            {
                return new KeyValuePair<bool, string>(true, null);
            }

            if (xElement is StringContentElement)
            {
                var xText = (StringContentElement)(object)xElement;
                var yText = (StringContentElement)(object)yElement;
                // The message is formatted even when the texts match, so a matching pair returns
                // true with a non-null string; callers must read Key, not test the string for
                // null.
                return new KeyValuePair<bool, string>(
                    string.Equals(xText.GetText(), yText.GetText(), StringComparison.Ordinal),
                    string.Format(
                        StringResolver.Resolve(-1069101272),
                        xElement.GetTagName(),
                        xText.GetText(),
                        yText.GetText()));
            }

            if (xElement is Element3)
            {
                var xParent = (Element3)(object)xElement;
                var yParent = (Element3)(object)yElement;

                // Different child counts fail before any child is compared, and the message
                // includes both counts and descriptions of both child lists.
                if (xParent.ChildCount() != yParent.ChildCount())
                {
                    return new KeyValuePair<bool, string>(
                        false,
                        string.Format(
                            StringResolver.Resolve(-1069101323),
                            new object[]
                            {
                                xElement.GetTagName(),
                                xParent.ChildCount(),
                                yParent.ChildCount(),
                                xParent.ChildNodes().Describe(),
                                yParent.ChildNodes().Describe()
                            }));
                }

                // Children are paired by index and the first failing pair is returned; for
                // example, children [a, b] against [a, c] match on a and then return the
                // b-against-c difference.
                for (var c = 0; c < xParent.ChildCount(); c++)
                {
                    var xChild = xParent.ChildNodes().GetItem(c);
                    var yChild = yParent.ChildNodes().GetItem(c);
                    var kvp = GetEqualityDifference(xChild, yChild);
                    if (!kvp.Key)
                    {
                        return kvp;
                    }
                }

                return new KeyValuePair<bool, string>(true, null);
            }

            // An HtmlNode that fits none of the kinds above throws instead of returning false.
            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069101446), x.GetType().FullName));
        }

        // A node that is neither a named CSS value nor an HtmlNode also throws.
        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069104703), x.GetType().FullName));
    }

    /// <summary>
    /// Releases all resources used by this document.
    /// </summary>
    public void Dispose()
    {
        if (this._isDisposed)
        {
            return;
        }

        // Text resources are disposed first, then stylesheet fonts and images, then images and
        // audio held by elements.
        if (!CollectionHelpers.IsEmpty(this._resources))
        {
            foreach (var item in this._resources)
            {
                item.Dispose();
            }
        }

        if (!CollectionHelpers.IsEmpty<CssStylesheet>(this._stylesSheets))
        {
            foreach (CssStylesheet item in this._stylesSheets)
            {
                if (item == null)
                {
                    continue;
                }

                // Walks the rules the same way GetResources does, disposing font resources and
                // each image found in style blocks.
                foreach (Element2 rule in item)
                {
                    var fontFaceRule = rule as FontFaceRule;
                    if (fontFaceRule != null)
                    {
                        foreach (FontResourceBase font in fontFaceRule.GetFontResources())
                        {
                            font.Dispose();
                        }

                        continue;
                    }

                    var block = rule as StyleBlock;
                    if (block == null)
                    {
                        continue;
                    }

                    foreach (IOptionalValue cssValue in block.GetContents())
                    {
                        var listImage = cssValue as ListStyleImage;
                        if (listImage != null && listImage.GetImage() != null)
                        {
                            listImage.GetImage().Dispose();
                        }
                        else
                        {
                            var listStyle = cssValue as ListStyle;
                            if (listStyle != null && listStyle.GetImage().GetImage() != null)
                            {
                                listStyle.GetImage().GetImage().Dispose();
                            }
                            else
                            {
                                var background = cssValue as BackgroundImageValue;
                                if (background != null)
                                {
                                    foreach (IImage property in background.GetImages())
                                    {
                                        var image = property as IImageResource;
                                        if (image != null)
                                        {
                                            image.Dispose();
                                        }
                                    }

                                    continue;
                                }

                                var backgroundStyle = cssValue as BackgroundStyle;
                                if (backgroundStyle != null)
                                {
                                    foreach (IImage property in backgroundStyle.GetPosition().GetImages())
                                    {
                                        var image = property as IImageResource;
                                        if (image != null)
                                        {
                                            image.Dispose();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // GetTree works here only because _isDisposed is still false; it calls ThrowIfDisposed, so
        // the flag has to be set after these walks.
        foreach (var node in this.GetTree().FindElementsByTag(StringResolver.Resolve(-1069087629)).ConvertAll<ImageElement2>(element => (ImageElement2)element))
        {
            if (node.GetResource() != null)
            {
                node.GetResource().Dispose();
            }
        }

        foreach (var node in this.GetTree().FindElementsByTag(StringResolver.Resolve(-1069101682)).ConvertAll<AudioElement>(element => (AudioElement)element))
        {
            if (node.GetAudio() != null)
            {
                node.GetAudio().Dispose();
            }
        }

        // If any earlier dispose call throws, the flag stays false and a later Dispose call runs
        // the whole walk again.
        this._isDisposed = true;

        // Copying the delegate first keeps a concurrent removal between the null check and the
        // call from causing a null call; handlers added after this point are never invoked.
        var handler = this._disposed;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    ///   Ensures the instance is not disposed; otherwise throws the
    ///   <see cref="ObjectDisposedException"/> exception.
    /// </summary>
    private void ThrowIfDisposed()
    {
        if (this._isDisposed)
        {
            // Every guarded accessor and operation goes through this check, so after Dispose they
            // all fail the same way.
            throw new ObjectDisposedException(StringResolver.Resolve(-1069104748));
        }
    }

    /// <summary>
    ///   Gets true if this <see cref="HtmlCssDocument"/> instance
    ///   is disposed.
    /// </summary>
    /// <value>
    ///   `true` if this <see cref="HtmlCssDocument"/> instance
    ///   is disposed; otherwise, `false`.
    /// </value>
    public bool IsDisposed
    {
        // Not guarded, so it can be read after disposal.
        get { return this._isDisposed; }
    }

    /// <summary>
    ///   Occurs when this <see cref="HtmlCssDocument"/> instance is disposed.
    /// </summary>
    /// <value>
    ///   An event of the <see cref="EventHandler"/>,
    ///   called when this <see cref="HtmlCssDocument"/> instance is disposed.
    /// </value>
    public event EventHandler Disposed
    {
        add
        {
            // Lock-free add: combine with the value last read and swap it in only if the field
            // still holds that value, otherwise retry with the newer value; when two threads add
            // at once, the loser retries and neither handler is lost.
            var previousHandler = this._disposed;
            EventHandler newHandler;
            do
            {
                newHandler = previousHandler;
                var expectedHandler = (EventHandler)Delegate.Combine(newHandler, value);
                previousHandler = System.Threading.Interlocked.CompareExchange(
                    ref this._disposed,
                    expectedHandler,
                    newHandler);
            }
            while (previousHandler != newHandler);
        }

        remove
        {
            // Same retry loop with Delegate.Remove; removing a handler that is not in the list
            // leaves it unchanged, and the swap still succeeds.
            var previousHandler = this._disposed;
            EventHandler newHandler;
            do
            {
                newHandler = previousHandler;
                var expectedHandler = (EventHandler)Delegate.Remove(newHandler, value);
                previousHandler = System.Threading.Interlocked.CompareExchange(
                    ref this._disposed,
                    expectedHandler,
                    newHandler);
            }
            while (previousHandler != newHandler);
        }
    }
}
