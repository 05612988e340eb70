using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Search.Objects;

namespace GalnoRas.Watermark;

/// <summary>
/// Represents watermarker settings container.
/// </summary>
public sealed class WatermarkerSettings
{
    private SearchableObjects searchableObjects;
    private ILogger logger;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="WatermarkerSettings" /> class.
    /// </summary>
    public WatermarkerSettings()
    {
        // SearchableObjects always starts with an instance; only code in this assembly can replace
        // it.
        searchableObjects = new SearchableObjects();
    }
    /// <summary>
    /// Default settings object has all searchable objects set to Auto state and no logger assigned. Thus Default settings object is the same as WatermarkerSettings object created by new operator.
    /// </summary>
    public static WatermarkerSettings Default => new WatermarkerSettings();
    /// <summary>
    /// Gets the searchable objects.
    /// </summary>
    /// <value>
    /// The searchable objects.
    /// </value>
    public SearchableObjects SearchableObjects
    {
        get => searchableObjects;
        internal set => searchableObjects = value;
    }
    /// <summary>
    /// Gets or sets the logger. Logger can be set to null to disable logging.
    /// </summary>
    /// <value>
    /// The logger.
    /// </value>
    public ILogger Logger
    {
        get => logger;
        set => logger = value;
    }
    /// <summary>
    /// Each log helper returns at once when Logger is null, so logging is optional and no
    /// formatting work is done then. The message is a composite format string, and args must cover
    /// its placeholders or string.Format throws.
    /// </summary>
    internal void LogError(WatermarkException ex, string message, params object[] args)
    {
        if (Logger == null) return;
        Logger.Error(string.Format(message, args), ex);
    }
    internal void LogError(WatermarkException ex)
    {
        if (Logger == null) return;
        Logger.Error(ex.Message, ex);
    }
    internal void LogWarning(string message, params object[] args)
    {
        if (Logger == null) return;
        Logger.Warning(string.Format(message, args));
    }
    internal void LogTrace(string message, params object[] args)
    {
        if (Logger == null) return;
        Logger.Trace(string.Format(message, args));
    }
}
