/*
 * Resource dictionary that is also a symbol map and an enumerable of name-object pairs. It exposes
 * sub-maps for fonts, XObjects, graphics states, color spaces, patterns and shadings, plus the
 * ProcSet array. Add overloads register a resource and return its name, and TryFind looks up the
 * name of an existing one.
 */
using System.Collections.Generic;

internal interface INamedResourceMap : ISymbolMap, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>> {
    ISymbolMap GetFonts();
    ISymbolMap GetXObjects();
    ISymbolMap GetExtGStates();
    ISymbolMap GetColorSpaces();
    ISymbolMap GetPatterns();
    ISymbolMap GetShadings();
    ArrayOperand GetProcSet();
    StyleMap<string, wpe> GetEntries();
    INamedValue2 Add(IFormattingOptions arg);
    INamedValue2 Add(IPdfObjectHolder arg);
    INamedValue2 Add(FontFlags flags);
    bool TryFind(IFormattingOptions options, out INamedValue2 name);
    bool TryFind(IPdfObjectHolder holder, out INamedValue2 name);
}
