/// <summary>
/// Declares lookup tables keyed by string and by int, a named style map, lists of style contexts
/// and rule sources, and a search for a style context by font.
/// </summary>
internal interface ISheetContainer : IDomContainer, INodeTree {
    LookupTable2<string, string> GetStringMap();

    LookupTable2<int, IAttributeSource> GetIntMap();

    LookupTable2<string, IStyleContext> GetNamedMap();

    System.Collections.Generic.List<IStyleContext> GetItems();

    System.Collections.Generic.List<ICssRuleSource> GetRules();

    IStyleContext FindItem(IFontInfo2 font);
}
