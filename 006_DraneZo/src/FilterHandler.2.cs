/*
 * Holds a NamedProvider, found by name or passed in, and forwards match requests to its GetItems.
 */
using System.Collections.Generic;

internal sealed class FilterHandler {
    private readonly NamedProvider provider;

    public FilterHandler(string a) {
        provider = NamedProvider.Find(a);
    }

    internal FilterHandler(NamedProvider a) {
        provider = a;
    }

    internal IDisplayNames GetFilter() {
        return provider;
    }

    internal System.Collections.Generic.IList<ElementBinding> FindMatches(Context4 a) {
        // With no provider held, callers get an empty list instead of an exception.
        if (provider ==  null )
        {
            return new System.Collections.Generic.List<ElementBinding>();
        }
        return provider.GetItems(a);
    }
}
