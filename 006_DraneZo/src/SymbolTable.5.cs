/*
 * Holds jlg entries and a string-to-int map; nothing here keeps the two in step.
 */
using System.Collections.Generic;

internal sealed class SymbolTable
{
    public jlg[] Entries;

    public Dictionary<string, int> NameIndex;
}
