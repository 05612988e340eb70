/// <summary>
/// Pairs an lsa array with a dictionary from string to integer.
/// </summary>
internal sealed class SymbolTable {
  public lsa[] Symbols;
  public System.Collections.Generic.Dictionary<string, int> Indexes;
}
