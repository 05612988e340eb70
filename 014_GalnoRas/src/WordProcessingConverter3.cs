/// <summary>
/// Renders a loaded HTML document into a word-processing file through a DocDevice. WriteOutput
/// first appends any custom CSS from the web load options to the body. It then sets margins, page
/// size and scaling flags on the rendering options before rendering. Single-page output is not
/// supported and always throws.
/// </summary>
internal sealed class WordProcessingConverter3 : ConverterBase<WebDocumentLoader2, GalnoRas.Conversion.Options.Convert.WordProcessingConvertOptions> {
    public WordProcessingConverter3(ConversionRequest request) : base(request) {
    }

    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        CreateSourceTargetPairs(WebLoader.CanLoad, GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.WordProcessingFileType>(GalnoRas.Conversion.FileTypes.WordProcessingFileType.ExcludedTargetTypes));

    /// <summary>
    /// Does nothing for null or empty CSS. Otherwise it adds an element, whose tag name comes from
    /// ResourceStrings, holding the CSS as text at the end of the body. This changes the loaded
    /// document itself.
    /// </summary>
    private static void AppendCustomCss(Aspose.Html.HTMLDocument document, string css) {
        if (string.IsNullOrEmpty(css)) {
            return;
        }

        Aspose.Html.Dom.Element style = document.CreateElement(ResourceStrings.GetString(1061114701));
        style.TextContent = css;
        document.Body.AppendChild(style);
    }

    protected override void WriteOutput(WebDocumentLoader2 source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default) {
        WebDocumentLoader2 loader = source;
        // The as cast yields null when the load options are not WebLoadOptions. The null checks
        // below then fall back to no custom CSS and no scaling flags.
        var loadOptions = ((LoadedDocument<Aspose.Html.HTMLDocument>)loader)
            .GetLoadOptions() as GalnoRas.Conversion.Options.Load.WebLoadOptions;
        Aspose.Html.Rendering.Doc.DocRenderingOptions renderingOptions = new Aspose.Html.Rendering.Doc.DocRenderingOptions();

        AppendCustomCss(loader.GetDocument(), loadOptions != null ? loadOptions.CustomCssStyle : string.Empty);

        GalnoRas.Conversion.Options.Convert.IPageMarginConvertOptions marginOptions = GetConvertOptions();
        if (marginOptions != null) {
            // Each margin goes through UnitConverter.ToPixels at 96 and is passed in the order
            // left, top, right, bottom.
            renderingOptions.PageSetup.AnyPage.Margin = new Aspose.Html.Drawing.Margin(
                UnitConverter.ToPixels(marginOptions.MarginLeft, 96),
                UnitConverter.ToPixels(marginOptions.MarginTop, 96),
                UnitConverter.ToPixels(marginOptions.MarginRight, 96),
                UnitConverter.ToPixels(marginOptions.MarginBottom, 96));
        }

        // Page size resolves in three steps, with later ones overriding earlier ones: A4 first,
        // then the layout options' page size, then the size options when their PageSize is not
        // Unset.
        int width = UnitConverter.ToPixels(GalnoRas.Conversion.Options.Convert.PageSize.A4.GetWidth(), 96);
        int height = UnitConverter.ToPixels(GalnoRas.Conversion.Options.Convert.PageSize.A4.GetHeight(), 96);

        IDocumentLayoutOptions layoutOptions = GetConvertOptions();
        if (layoutOptions != null) {
            height = UnitConverter.ToPixels(PageSizeExtensions.GetPageHeight(layoutOptions), 96);
            width = UnitConverter.ToPixels(PageSizeExtensions.GetPageWidth(layoutOptions), 96);
        }

        GalnoRas.Conversion.Options.Convert.IPageSizeConvertOptions sizeOptions = GetConvertOptions();
        if (sizeOptions != null && sizeOptions.PageSize != GalnoRas.Conversion.Options.Convert.PageSize.Unset) {
            height = UnitConverter.ToPixels(PageSizeExtensions.GetPageHeight(sizeOptions), 96);
            width = UnitConverter.ToPixels(PageSizeExtensions.GetPageWidth(sizeOptions), 96);
        }

        renderingOptions.PageSetup.AnyPage.Size = new Aspose.Html.Drawing.Size(width, height);

        // Scaling starts cleared, and each flag requested in the load options is ORed in, so
        // height and width scaling can both be set.
        renderingOptions.PageSetup.PageLayoutOptions = Aspose.Html.Rendering.PageLayoutOptions.None;
        if (loadOptions != null && loadOptions.PageLayoutOptions.HasFlag(GalnoRas.Conversion.Options.Load.PageLayoutOptions.ScaleToPageHeight)) {
            renderingOptions.PageSetup.PageLayoutOptions |= Aspose.Html.Rendering.PageLayoutOptions.ScaleToPageHeight;
        }
        if (loadOptions != null && loadOptions.PageLayoutOptions.HasFlag(GalnoRas.Conversion.Options.Load.PageLayoutOptions.ScaleToPageWidth)) {
            renderingOptions.PageSetup.PageLayoutOptions |= Aspose.Html.Rendering.PageLayoutOptions.ScaleToPageWidth;
        }

        // The device writes into output and is disposed as soon as rendering returns.
        using (Aspose.Html.Rendering.Doc.DocDevice device = new Aspose.Html.Rendering.Doc.DocDevice(renderingOptions, output)) {
            loader.GetDocument().RenderTo(device);
        }
    }

    protected override void WritePage(WebDocumentLoader2 source, System.IO.Stream output, int pageNumber, System.Threading.CancellationToken cancellationToken = default) {
        // Page-by-page output is refused for every input.
        throw new System.NotSupportedException(ResourceStrings.GetString(1061106549));
    }
}
