/// <summary>
/// Resolves a layer name to a media selector list by parsing a formatted rule into a fresh
/// stylesheet taken from the node's parse context. It also tests whether any selector in such a
/// list matches a document options object. ResolveKey falls back to a fixed table string and an
/// empty SelectorList when no media rule is found.
/// </summary>
internal sealed class BlvService : IKeyResolver
{
    public System.Tuple<string, IStringList> ResolveKey(string layerName, CreationContext node)
    {
        string item = StringTable5.Lookup(-844948045);
        SelectorList selectors = (SelectorList)FindMedia(layerName, node);
        if (selectors != null)
        {
            item = selectors.__ncd066e77e3dab6ebaf683f82();
        }

        return new System.Tuple<string, IStringList>(item, selectors ?? new SelectorList());
    }

    public bool __n6735e8defd0575d1d444974f(IStringList classInfo, IDocumentOptions testNode)
    {
        // The cast requires a SelectorList, like those ResolveKey returns; any other IStringList
        // implementation throws InvalidCastException here.
        SelectorList selectors = (SelectorList)classInfo;
        for (int i = 0; i < selectors.GetLength(); i++)
        {
            if (selectors[i].__n32fc6d969e9e8ac6912713c9(testNode))
            {
                return true;
            }
        }

        return false;
    }

    private IStringList FindMedia(string layerName, CreationContext node)
    {
        ParseContext context = node.gqxu() as ParseContext;
        if (context == null)
        {
            return null;
        }

        string value = string.Format(StringTable5.Lookup(-844947899), layerName);
        ICssStyleSheet sheet = context.__n141802a53dcf28d8866b5764();
        context.__n8e6104ea1b8520171303a293(sheet, value);
        // Only the first rule of the parsed sheet is inspected; if it is not a media rule, null
        // comes back and ResolveKey keeps its defaults.
        if (sheet.hlxn[0] is ICssMediaRule rule)
        {
            return rule.Media;
        }

        return null;
    }
}
