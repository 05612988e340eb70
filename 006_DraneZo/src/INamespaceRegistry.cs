/*
 * Looks up font encoding tables by name or all together, and document processors by name or a
 * default.
 */
using System.Collections.Generic;
internal interface INamespaceRegistry
{
string[] GetNames();
IEnumerable<IFontEncodingTable> GetEntries();
IFontEncodingTable GetEntry(string name);
IDocumentProcessor GetDefault();
List<IDocumentProcessor> GetProcessors(string name);
}
