/*
 * Public array of prk entries paired with a dictionary from string to int.
 */
using System.Collections.Generic;

#nullable disable
internal sealed class SymbolTable
{
  public prk[] Entries;
  public Dictionary<string, int> IndexByName;
}
