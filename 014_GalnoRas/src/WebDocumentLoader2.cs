/// <summary>
/// Loads an HTML document through Aspose.Html, using a configuration built for each load. The
/// configuration sets the character set and font folders, and adds network handlers for request
/// customization, a resource timeout and resource filtering. The configuration is created in Load,
/// kept in a field and disposed in ReleaseResources. The document always reports one page.
/// </summary>
internal sealed class WebDocumentLoader2 : LoadedDocument<Aspose.Html.HTMLDocument>
{
    private Aspose.Html.Configuration configuration;
    private readonly global::System.Collections.Generic.List<string> additionalFontsFolders;

    /// <summary>
    /// When no storage provider is passed, a new ConverterRegistry is used.
    /// </summary>
    internal WebDocumentLoader2(ConvertRequestBuilder providerLoader, global::System.Collections.Generic.List<string> additionalFontsFolders) : this(providerLoader, additionalFontsFolders, new ConverterRegistry())
    {
    }

    internal WebDocumentLoader2(ConvertRequestBuilder providerLoader, global::System.Collections.Generic.List<string> additionalFontsFolders, LoadSettings storageProvider) : base(providerLoader, storageProvider)
    {
        this.additionalFontsFolders = additionalFontsFolders;
    }

    public override int GetPageCount2()
    {
        return 1;
    }

    public override void Load()
    {
        // ConfigureServices has to run on this new configuration before the document is loaded, so
        // that the services apply to that load.
        this.configuration = new Aspose.Html.Configuration();
        // The options must be WebLoadOptions. ConfigureServices and the BasePath read below use
        // them without a null check.
        GalnoRas.Conversion.Options.Load.WebLoadOptions webLoadOptions = this.GetLoadOptions() as GalnoRas.Conversion.Options.Load.WebLoadOptions;
        this.ConfigureServices(webLoadOptions);
        global::System.Threading.AutoResetEvent eventHandle = new global::System.Threading.AutoResetEvent(false);
        // When BasePath is null, a resource string is used instead.
        this.document = DocumentLoader2.LoadHtml(this.GetStream(), webLoadOptions.BasePath ?? ResourceStrings.Get(1061111942), this.configuration, eventHandle);
        // Waits with no timeout until the event handle is signalled.
        if (!eventHandle.WaitOne(-1))
        {
            this.document = null;
        }
        eventHandle.Dispose();
    }

    public override GalnoRas.Conversion.Contracts.IDocumentInfo GetDocumentInfo()
    {
        return new GalnoRas.Conversion.Contracts.WebDocumentInfo(this.GetFileType(), this.GetSize(), this.GetPageCount2());
    }

    public global::System.Text.Encoding GetEncoding()
    {
        try
        {
            // If the encoding name in the options is null, empty or unknown, GetEncoding throws.
            // The encoding then comes from the document info instead.
            return global::System.Text.Encoding.GetEncoding(((GalnoRas.Conversion.Options.Load.WebLoadOptions)this.GetLoadOptions()).Encoding);
        }
        catch
        {
            return ((GalnoRas.Conversion.Contracts.WebDocumentInfo)this.GetDocumentInfo()).Encoding;
        }
    }

    protected override void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            // The configuration is still null if Load never ran, so it is checked before it is
            // disposed.
            global::System.IDisposable disposable = this.configuration;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        base.ReleaseResources(disposing);
    }

    private global::System.TimeSpan GetResourceLoadingTimeout()
    {
        GalnoRas.Conversion.Options.Load.WebLoadOptions webLoadOptions = this.GetLoadOptions() as GalnoRas.Conversion.Options.Load.WebLoadOptions;
        // A timeout of zero means unset, and the default of 120 seconds is used.
        if (webLoadOptions != null && webLoadOptions.ResourceLoadingTimeout != global::System.TimeSpan.Zero)
        {
            return webLoadOptions.ResourceLoadingTimeout;
        }
        return global::System.TimeSpan.FromSeconds(120.0);
    }

    private void ConfigureServices(GalnoRas.Conversion.Options.Load.WebLoadOptions options)
    {
        Aspose.Html.Services.IUserAgentService userAgentService = this.configuration.GetService<Aspose.Html.Services.IUserAgentService>();
        if (!string.IsNullOrEmpty(options.Encoding))
        {
            userAgentService.CharSet = options.Encoding;
        }
        userAgentService.FontsSettings.SetFontsLookupFolders(this.GetFontFolders());
        Aspose.Html.Services.INetworkService networkService = this.configuration.GetService<Aspose.Html.Services.INetworkService>();
        // Each handler is inserted at index 0, ahead of any existing handlers. The final order is
        // HttpRequestFilter, then TimeoutHandler, then RequestCustomizer.
        networkService.MessageHandlers.Insert(0, new RequestCustomizer(options.ConfigureHeaders, options.CredentialsProvider));
        networkService.MessageHandlers.Insert(0, new TimeoutHandler(this.GetResourceLoadingTimeout()));
        networkService.MessageHandlers.Insert(0, new HttpRequestFilter(options.SkipExternalResources, options.WhitelistedResources));
    }

    private string[] GetFontFolders()
    {
        // Union lists the additional folders first and drops any folder path that appears more
        // than once.
        return global::System.Linq.Enumerable.ToArray<string>(global::System.Linq.Enumerable.Union<string>(this.additionalFontsFolders, FontManager.GetFontDirectories()));
    }
}
