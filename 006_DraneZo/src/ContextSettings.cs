/// <summary>
/// Holds the configuration of one ResourceContext2: reader and writer, two connection factories, a
/// layout source, a renderer, a filter, a handler and a set of flags, each behind a plain getter
/// and setter. The owner is fixed at construction, and the options registry is created with the
/// object and has no setter, so GetOptions never returns null. CreateDefault fills in console input
/// and output, a DefaultEncodedImage renderer and a Base64OutputCommand option; objects built with
/// the constructor alone leave those references null.
/// </summary>
internal sealed class ContextSettings {
    private ResourceContext2 owner;
    private string title;
    private IReaderSource reader;
    private IWriterSource writer;
    private IConnectionFactory primaryFont;
    private IResourceSource3 layout;
    private IConnectionFactory secondaryFont;
    /// <summary>
    /// Defaults that hold until a setter runs: Auto mode, visible, auto-save on and detail level
    /// None; every other flag starts false.
    /// </summary>
    private StoreMode mode = StoreMode.Auto;
    private bool isEnabled = false;
    private bool isVisible = true;
    private EncodedImage2 renderer;
    /// <summary>
    /// Stays at default(DateTime), the minimum value, until SetLastUpdated is called; nothing in
    /// this class updates it.
    /// </summary>
    private System.DateTime lastUpdated;
    private bool isLocked = false;
    private bool isDirty = false;
    private bool isAutoSave = true;
    private DetailLevel level = DetailLevel.None;
    /// <summary>
    /// Created eagerly and exposed without a setter, so callers register into this one instance.
    /// </summary>
    private NamedRegistry2 options = new NamedRegistry2();
    private bool isReady = false;
    /// <summary>
    /// Handler, ready and open state have internal accessors only, unlike the public settings.
    /// </summary>
    private ItemList11 handler = null;
    private IStreamReader4 filter = null;
    private bool isOpen = false;

    /// <summary>
    /// Only the owner is set; every reference setting stays null until assigned or filled by
    /// CreateDefault.
    /// </summary>
    internal ContextSettings(ResourceContext2 owner) {
        this.owner = owner;
    }

    public string GetTitle() {
        string result = title;
        return result;
    }

    public void SetTitle(string value) {
        title = value;
    }

    public IReaderSource GetReader() {
        IReaderSource result = reader;
        return result;
    }

    public void SetReader(IReaderSource value) {
        reader = value;
    }

    public IWriterSource GetWriter() {
        IWriterSource result = writer;
        return result;
    }

    public void SetWriter(IWriterSource value) {
        writer = value;
    }

    internal ResourceContext2 GetOwner() {
        ResourceContext2 result = owner;
        return result;
    }

    public IConnectionFactory GetPrimaryFont() {
        IConnectionFactory result = primaryFont;
        return result;
    }

    public void SetPrimaryFont(IConnectionFactory value) {
        primaryFont = value;
    }

    public IResourceSource3 GetLayout() {
        IResourceSource3 result = layout;
        return result;
    }

    public void SetLayout(IResourceSource3 value) {
        layout = value;
    }

    public IConnectionFactory GetSecondaryFont() {
        IConnectionFactory result = secondaryFont;
        return result;
    }

    public void SetSecondaryFont(IConnectionFactory value) {
        secondaryFont = value;
    }

    public StoreMode GetMode() {
        StoreMode result = mode;
        return result;
    }

    public void SetMode(StoreMode value) {
        mode = value;
    }

    public bool GetIsEnabled() {
        bool result = isEnabled;
        return result;
    }

    public void SetIsEnabled(bool value) {
        isEnabled = value;
    }

    public bool GetIsVisible() {
        bool result = isVisible;
        return result;
    }

    public void SetIsVisible(bool value) {
        isVisible = value;
    }

    public EncodedImage2 GetRenderer() {
        EncodedImage2 result = renderer;
        return result;
    }

    public void SetRenderer(EncodedImage2 value) {
        renderer = value;
    }

    public System.DateTime GetLastUpdated() {
        System.DateTime result = lastUpdated;
        return result;
    }

    public void SetLastUpdated(System.DateTime value) {
        lastUpdated = value;
    }

    public bool GetIsLocked() {
        bool result = isLocked;
        return result;
    }

    public void SetIsLocked(bool value) {
        isLocked = value;
    }

    public bool GetIsDirty() {
        bool result = isDirty;
        return result;
    }

    public void SetIsDirty(bool value) {
        isDirty = value;
    }

    public bool GetIsAutoSave() {
        bool result = isAutoSave;
        return result;
    }

    public void SetIsAutoSave(bool value) {
        isAutoSave = value;
    }

    public DetailLevel GetLevel() {
        DetailLevel result = level;
        return result;
    }

    public void SetLevel(DetailLevel value) {
        level = value;
    }

    public NamedRegistry2 GetOptions() {
        NamedRegistry2 result = options;
        return result;
    }

    internal bool GetIsReady() {
        bool result = isReady;
        return result;
    }

    internal void SetIsReady(bool value) {
        isReady = value;
    }

    internal ItemList11 GetHandler() {
        ItemList11 result = handler;
        return result;
    }

    internal void SetHandler(ItemList11 value) {
        handler = value;
    }

    public IStreamReader4 GetFilter() {
        IStreamReader4 result = filter;
        return result;
    }

    public void SetFilter(IStreamReader4 value) {
        filter = value;
    }

    internal bool GetIsOpen() {
        bool result = isOpen;
        return result;
    }

    internal void SetIsOpen(bool value) {
        isOpen = value;
    }

    /// <summary>
    /// Builds settings for the owner with console input and output, a default renderer and one
    /// registered option; fonts, layout, filter and handler remain null.
    /// </summary>
    public static ContextSettings CreateDefault(ResourceContext2 owner) {
        ContextSettings settings = new ContextSettings(owner);
        settings.reader = new ConsoleInput();
        settings.writer = new ConsoleOutputProvider();
        settings.renderer = new DefaultEncodedImage();
        // Registers through GetOptions, which returns the registry created with the object.
        settings.GetOptions ().Register (new Base64OutputCommand());
        return settings;
    }
}
