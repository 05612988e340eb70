/*
 * Defines named symbols with string values and lists the defined symbols.
 */
using System.Collections.Generic;
internal interface ISymbolTable
{
    lvq Define(string name, string value);
    IList<lvq> GetSymbols();
}
