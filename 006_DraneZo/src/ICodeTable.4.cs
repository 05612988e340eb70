/// <summary>
/// Supplies an array of unsigned codes and a map from integers to code names.
/// </summary>
internal interface ICodeTable
{
    uint[] GetCodes();
    System.Collections.Generic.IDictionary<int, string> GetCodeNames();
}
