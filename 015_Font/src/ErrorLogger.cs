/// <summary>
/// Process-wide holder of three providers, created once by the static constructor with default
/// implementations. The primary and secondary providers can be replaced through setters, while the
/// fallback factory stays fixed for the instance's lifetime.
/// </summary>
internal sealed class ErrorLogger {
    private static ErrorLogger instance;
    private ISettingsProvider primaryProvider;
    private ContextFactoryBase secondaryProvider;
    private readonly IFontObjectFactory fallbackProvider;

    static ErrorLogger() {
		instance = new ErrorLogger();
	}
    private ErrorLogger(){
        this.primaryProvider = new SettingsProvider();
        this.secondaryProvider = new DefaultContextFactory();
        this.fallbackProvider = new FontObjectFactory();
	}
    public static ErrorLogger Instance() {
        return instance;
    }

    public ISettingsProvider GetPrimaryProvider() {
        return this.primaryProvider;
    }

    /// <summary>
    /// Any value, null included, replaces the current provider, and later GetPrimaryProvider calls
    /// return it.
    /// </summary>
    public void SetPrimaryProvider(ISettingsProvider provider) {
        primaryProvider = provider;
    }

    public ContextFactoryBase GetSecondaryProvider() {
        return this.secondaryProvider;
    }

    public void SetSecondaryProvider(ContextFactoryBase provider) {
        secondaryProvider = provider;
    }

    public IFontObjectFactory GetFallbackProvider() {
        return this.fallbackProvider;
    }
}
