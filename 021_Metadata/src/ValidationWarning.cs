using GalnoRas.Metadata.Common;
#pragma warning disable
/// <summary>
/// Represents a warning about a pair of property names.
/// </summary>
internal sealed class ValidationWarning : NamedValue
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ValidationWarning"/> class.
    /// </summary>
    /// <param name="source">The source property name.</param>
    /// <param name="duplicate">The duplicate property name.</param>
    public ValidationWarning(string source, string duplicate) : base(MessageSeverity.Warning, source, duplicate)
    {
        // The base constructor runs before these checks, so it receives both names before either
        // is tested for null.
        ArgumentGuard.ThrowIfNull(source, StringTable.GetTagName(-510277366));
        ArgumentGuard.ThrowIfNull(duplicate, StringTable.GetTagName(-510361184));
    }
}
