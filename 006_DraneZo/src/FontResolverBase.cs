/*
 * Declares a font registry keyed by type name, with register, contains and get calls that
 * optionally take a FontKind2, and loaders from a file, file info, descriptor or extension.
 */
using System.Collections.Generic;
internal interface FontResolverBase {
    DefaultValueDictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> FileIndex();
    void Register(string typeName, IFontHost transform);
    bool Contains(string typeName, FontKind2 property);
    bool Contains(string typeName);
    IFontHost Get(string typeName, FontKind2 property);
    IFontHost Get(string typeName);
    IFontHost LoadFromFile(string typeName);
    IFontHost LoadFromFileInfo(string typeName);
    IFontHost LoadFromSource(FontDescriptor4 propertyDefinition);
    IDocumentNode3 LoadByExtension(string className);
}
