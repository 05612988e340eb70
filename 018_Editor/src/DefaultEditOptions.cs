using GalnoRas.Editor.Options;

/// <summary>
/// Represents empty edit options.
/// </summary>
internal sealed class DefaultEditOptions : IEditOptions {
}
