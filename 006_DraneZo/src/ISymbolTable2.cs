/*
 * Symbol table that exposes its names, its entries, lookup by name, a root node, and the root
 * nodes found for a name.
 */
using System.Collections.Generic;
interface ISymbolTable2 {
  string[] GetNames();
  IEnumerable<SymbolEntry> GetEntries();
  SymbolEntry FindEntry(string name);
  SymbolNode GetRoot();
  List<SymbolNode> FindRoots(string name);
}
