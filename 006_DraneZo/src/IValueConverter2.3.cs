/// <summary>
/// Exposes a value, its source type, an optional target type and optional ScalarStyle options.
/// </summary>
internal interface IValueConverter2
{
    object? GetValue();
    System.Type GetSourceType();
    System.Type? GetTargetType();
    ScalarStyle? GetConverterOptions();
}
