/// <summary>
/// Exposes a table as an array of uint codes plus a map from int keys to names.
/// </summary>
internal interface ICodeTable
{
    uint[] GetCodes();
    System.Collections.Generic.IDictionary<int, string> GetCodeNames();
}
