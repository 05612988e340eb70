/// <summary>
/// Exposes an optional array of uint colors and an optional map from int indexes to names.
/// </summary>
internal interface IColorTable
{
    uint[]? GetColors();
    System.Collections.Generic.IDictionary<int, string>? GetNames();
}
