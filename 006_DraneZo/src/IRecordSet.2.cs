/// <summary>
/// Dictionary node enumerable as string-keyed document nodes, adding label, style set and settings
/// store.
/// </summary>
internal interface IRecordSet : IPdfDictionary, IDocumentNode3, IChildCollection, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode3>>, System.Collections.IEnumerable {
    INamedText GetLabel();
    IStyleDeclarationSet GetStyleSet();
    ISettingsStore GetSettingsStore();
}
