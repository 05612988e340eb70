/// <summary>
/// Holds the settings for a conversion as mutable fields with paired getters and setters, plus
/// default callbacks for entry lookup, name resolution and exception filtering. The list getters
/// hand out the live lists, so callers change these options by adding to them. useCache and
/// isEnabled start true, and the other flags start false.
/// </summary>
internal sealed class ConversionOptions {
    private bool exportImages;
    private bool exportLinks;
    private bool preserveLayout;
    private bool embedFonts;
    private System.Func<object, string> nameFormatter;
    private bool useCache = true;
    /// <summary>
    /// Read-only reference with no setter, so callers add types through GetKnownTypes rather than
    /// replacing the list.
    /// </summary>
    private readonly System.Collections.Generic.List<System.Type> knownTypes = new System.Collections.Generic.List<System.Type>();
    private readonly System.Collections.Generic.List<IHandlerResolver> pendingItems = new System.Collections.Generic.List<IHandlerResolver>();
    private bool isEnabled = true;
    /// <summary>
    /// Default lookup returns the entry already stored in model.fvne for the key. Otherwise it
    /// builds a new ContextEntry and stores it only when the enabled flag reached through
    /// model.fvoa().gjpf() is set. With that flag off, each call for the same key returns a
    /// distinct new entry.
    /// </summary>
    private FormatterSettings formatOptions = new FormatterSettings((DocumentModel model, object key) => {
        ContextEntry entry;
        if (model.fvne.TryGetValue(key, out entry)) {
            return entry;
        }
        entry = new ContextEntry(model, key);
        if (model.fvoa().gjpf().GetIsEnabled()) {
            model.fvne.Add(key, entry);
        }
        return entry;
    } );
    /// <summary>
    /// Default resolver returns null for every model, key and name.
    /// </summary>
    private ResolveCallback resolver = new ResolveCallback((DocumentModel model, object key, string name) => {
        return null;
    } );
    /// <summary>
    /// Default filter returns false for every exception.
    /// </summary>
    private ExceptionFilter errorFilter = new ExceptionFilter((System.Exception exception) => {
        return false;
    } );
    private System.Collections.Generic.List<System.Reflection.Assembly> assemblies = new System.Collections.Generic.List<System.Reflection.Assembly>();
    private ConversionMode mode = ConversionMode.dxtj;
    /// <summary>
    /// Starts at the raw value 4 of ConversionLevel rather than at a named member.
    /// </summary>
    private ConversionLevel level = (ConversionLevel)4;
    /// <summary>
    /// Public field, not a property. Each call builds a new ExpandoObject, which implements
    /// IDictionary&lt;string, object&gt;, so every context gets its own empty property bag unless
    /// the field is replaced.
    /// </summary>
    public System.Func<ConversionContext, System.Collections.Generic.IDictionary<string, object>> ContextFactory = (ConversionContext context) => {
        return new System.Dynamic.ExpandoObject();
    };
    public ConversionOptions() {
    }
    public bool GetExportImages() {
        return exportImages;
    }
    public void SetExportImages(bool value) {
        exportImages = value;
    }
    public bool GetExportLinks() {
        return exportLinks;
    }
    public void SetExportLinks(bool value) {
        exportLinks = value;
    }
    public bool GetPreserveLayout() {
        return preserveLayout;
    }
    public void SetPreserveLayout(bool value) {
        preserveLayout = value;
    }
    public bool GetUseCache() {
        return useCache;
    }
    public void SetUseCache(bool value) {
        useCache = value;
    }
    public bool GetEmbedFonts() {
        return embedFonts;
    }
    public void SetEmbedFonts(bool value) {
        embedFonts = value;
    }
    public System.Collections.Generic.List<System.Type> GetKnownTypes() {
        return knownTypes;
    }
    public System.Collections.Generic.List<IHandlerResolver> GetPendingItems() {
        return pendingItems;
    }
    public bool GetIsEnabled() {
        return isEnabled;
    }
    public void SetIsEnabled(bool value) {
        isEnabled = value;
    }
    public FormatterSettings GetFormatOptions() {
        return formatOptions;
    }
    public void SetFormatOptions(FormatterSettings value) {
        formatOptions = value;
    }
    public ResolveCallback GetResolver() {
        return resolver;
    }
    public void SetResolver(ResolveCallback value) {
        resolver = value;
    }
    public ExceptionFilter GetErrorFilter() {
        return errorFilter;
    }
    public void SetErrorFilter(ExceptionFilter value) {
        errorFilter = value;
    }
    public System.Collections.Generic.List<System.Reflection.Assembly> GetAssemblies() {
        return assemblies;
    }
    /// <summary>
    /// Replaces the list reference wholesale, so lists obtained earlier through GetAssemblies no
    /// longer affect these options.
    /// </summary>
    public void SetAssemblies(System.Collections.Generic.List<System.Reflection.Assembly> value) {
        assemblies = value;
    }
    public ConversionMode GetMode() {
        return mode;
    }
    public void SetMode(ConversionMode value) {
        mode = value;
    }
    public ConversionLevel GetLevel() {
        return level;
    }
    public void SetLevel(ConversionLevel value) {
        level = value;
    }
    public System.Func<object, string> GetNameFormatter() {
        return nameFormatter;
    }
    public void SetNameFormatter(System.Func<object, string> value) {
        nameFormatter = value;
    }
}
