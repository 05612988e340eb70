/*
 * Font store keyed by name: adds fonts, tests presence and finds fonts by name, lookup options,
 * substitution or object reference, plus a map of per-name key-value string mappings.
 */
using System.Collections.Generic;
internal interface IResourceStore2
{
ResourceMap<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> GetFontMappings();
void AddFont(string name, ITextRenderingState font);
bool ContainsFont(string name, FontLookupOptions options);
bool ContainsFont(string name);
ITextRenderingState FindFont(string name, FontLookupOptions options);
ITextRenderingState FindFont(string name);
ITextRenderingState FindFontByName(string name);
ITextRenderingState FindSubstituteFont(string name);
ITextRenderingState FindFontByReference(FontObjectRef reference);
IFontDescriptor GetFontDescriptor(string name);
}
