/// <summary>
/// Converts one dfs source into either an xah or an izh result.
/// </summary>
internal interface IConverter4
{
    xah ConvertToXah(dfs source);

    izh ConvertToIzh(dfs source);
}
