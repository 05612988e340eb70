/// <summary>
/// Holds a qvs array alongside a dictionary mapping string names to ints.
/// </summary>
internal sealed class ParseTables
{
    public qvs[] Items;
    public System.Collections.Generic.Dictionary<string, int> IndexByName;
}
