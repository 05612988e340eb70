using System.Globalization;
using System.Reflection;

/// <summary>
/// Represents a localizer class.
/// </summary>
internal sealed class LocalizedResources : ResourceStringLoader
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LocalizedResources"/> class.
    /// </summary>
    public LocalizedResources()
        : this(null, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LocalizedResources"/> class.
    /// </summary>
    /// <param name="overrideDirectory">The override directory.</param>
    /// <param name="localeOverride">The locale override.</param>
    public LocalizedResources(string overrideDirectory, CultureInfo localeOverride)
    : base("GalnoRas.Annotation.Common.Localization.Resources", Assembly.GetExecutingAssembly(), overrideDirectory, localeOverride)
    {
    }
}
