/// <summary>
/// Pairs a dvj Entries array with NameIndex, a dictionary from string to int.
/// </summary>
internal sealed class SymbolTable
{
    public dvj[] Entries;
    public System.Collections.Generic.Dictionary<string, int> NameIndex;
}
