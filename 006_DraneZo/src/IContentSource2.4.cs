/// <summary>
/// Supplies ExtensionPart layers and ExtensionEntry tables as arrays.
/// </summary>
internal interface IContentSource2
{
    ExtensionPart[] GetLayers();
    ExtensionEntry[] GetTables();
}
