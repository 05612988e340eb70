/*
 * Loads SVG, or gzip-compressed SVGZ, into an SVGDocument through one Configuration per loader.
 * Before each Load, that Configuration's font lookup folders are set to the caller's directories
 * plus FontManager's. The loader reports one page, exposes the root element's width and height,
 * and can resize the drawing by moving the root's children into a scaled group under a new root.
 * ReleaseResources disposes the Configuration.
 */
using Aspose.Svg;
using Aspose.Svg.DataTypes;
using Aspose.Svg.Dom;
using Aspose.Svg.Services;
using Aspose.Zip.Gzip;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

internal sealed class SvgDocumentLoader : LoadedDocument<SVGDocument>
{
    private const string Namespace = "http://www.w3.org/2000/svg";

    private readonly Configuration _configuration;

    private readonly List<string> _fontDirectories;

    internal SvgDocumentLoader(ConvertRequestBuilder request, List<string> fontDirectories) : this(request, fontDirectories, new ConverterRegistry())
    {
    }

    internal SvgDocumentLoader(ConvertRequestBuilder request, List<string> fontDirectories, LoadSettings settings) : base(request, settings)
    {
        // A null list becomes empty so that Union in GetFontFolders has a sequence to work on.
        _fontDirectories = fontDirectories ?? new List<string>();
        _configuration = new Configuration();
    }

    public override void Load()
    {
        ConfigureFonts();
        // The compressed path is chosen from the reported file type, not from the stream's
        // content.
        SVGDocument svgDocument = (GetFileType() == PageDescriptionLanguageFileType.Svgz) ? LoadCompressed() : DocumentLoader2.LoadSvg(GetSourceStream(), _configuration);
        document = svgDocument;
    }

    public override IDocumentInfo GetDocumentInfo()
    {
        return new SvgDocumentInfo(GetFileType(), GetDocument());
    }

    public override int GetPageCount2()
    {
        return 1;
    }

    public float GetWidth()
    {
        return GetDocument().RootElement.Width.BaseVal.Value;
    }

    public float GetHeight()
    {
        return GetDocument().RootElement.Height.BaseVal.Value;
    }

    /// <summary>
    /// Builds a new root with the requested width and height and a group whose transform scales x
    /// by the new width over the old one and y by the new height over the old one; old 100 by 50
    /// and new 200 by 200 give A = 2 and D = 4. The old root's children are moved into the group,
    /// and the new root replaces the old one.
    /// </summary>
    public void SetSize(float width, float height)
    {
        SVGSVGElement rootElement = GetDocument().RootElement;
        SVGSVGElement sVGSVGElement = (SVGSVGElement)GetDocument().CreateElementNS(ResourceStrings.GetString(1061117414), "svg");
        sVGSVGElement.SetAttribute("width", width.ToString(CultureInfo.InvariantCulture));
        sVGSVGElement.SetAttribute("height", height.ToString(CultureInfo.InvariantCulture));
        SVGGElement sVGGElement = (SVGGElement)GetDocument().CreateElementNS(ResourceStrings.GetString(1061117414), "g");
        SVGMatrix newItem;
        SVGTransform sVGTransform = rootElement.CreateSVGTransform();
        newItem = rootElement.CreateSVGMatrix();
        newItem.A = width / rootElement.Width.BaseVal.Value;
        newItem.D = height / rootElement.Height.BaseVal.Value;
        sVGTransform.SetMatrix(newItem);
        sVGGElement.Transform.BaseVal.AppendItem(sVGTransform);
        // ToList takes a copy first, because AppendChild moves each child out of the collection
        // being iterated.
        foreach (Element child in rootElement.Children.ToList())
        {
            sVGGElement.AppendChild(child);
        }
        sVGSVGElement.AppendChild(sVGGElement);
        GetDocument().RemoveChild(rootElement);
        GetDocument().AppendChild(sVGSVGElement);
    }

    private void ConfigureFonts()
    {
        _configuration.GetService<IUserAgentService>().FontsSettings.SetFontsLookupFolders(GetFontFolders());
    }

    private string[] GetFontFolders()
    {
        // Union drops duplicate paths and lists the caller's directories first.
        return _fontDirectories.Union(FontManager.GetFontDirectories()).ToArray();
    }

    protected override void ReleaseResources(bool disposing)
    {
        _configuration.Dispose();
        base.ReleaseResources(disposing);
    }

    private SVGDocument LoadCompressed()
    {
        using (GzipArchive gzipArchive = DocumentLoader2.LoadGzipArchive(GetSourceStream()))
        {
            MemoryStream imageStream = new MemoryStream();
            try
            {
                gzipArchive.Extract(imageStream);
                // Extract leaves the position at the end, so it is rewound before parsing.
                imageStream.Position = 0L;
                return DocumentLoader2.LoadSvg(imageStream, _configuration);
            }
            finally
            {
                imageStream.Dispose();
            }
        }
    }
}
