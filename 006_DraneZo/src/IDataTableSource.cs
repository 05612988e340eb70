/// <summary>
/// Supplies an array of unsigned indices and a mapping from int keys to strings.
/// </summary>
internal interface IDataTableSource
{
    uint[] GetIndices();

    global::System.Collections.Generic.IDictionary<int, string> GetMapping();
}
