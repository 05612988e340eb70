/*
 * Indexed table of names with their prefixes and namespace URIs, plus lookup either by index or by
 * name.
 */
using System.Linq;

internal interface INameTable2
{
    int GetCount();
    string GetName(int index);
    string GetPrefix(int index);
    string GetNamespaceUri(int index);
    string Lookup(int index);
    string Lookup(string name);
}
