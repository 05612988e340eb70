/*
 * Holds a SymbolEntry array and a string-to-int dictionary named IndexByName.
 */
using System.Collections.Generic;

internal sealed class SymbolTable
{
    public SymbolEntry[] Entries;
    public Dictionary<string, int> IndexByName;
}
