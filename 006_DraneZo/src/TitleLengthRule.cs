/*
 * Checks the length of the document title and reports at most one finding. The finding is attached
 * to the first element of the primary name, else the first element of the secondary name, else the
 * document root.
 */
using System.Collections.Generic;
using System.Linq;

sealed class TitleLengthRule : NamedProvider, IItemProvider
{
    public TitleLengthRule() : base(StringTable5.Lookup(-845020225), StringTable5.Lookup(-845018043))
    {
        SetCategory(StringTable5.Lookup(-845018032));
        SetAliases(new[] { StringTable5.Lookup(-844728507) });
    }

    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        List<ElementBinding> bindings = new List<ElementBinding>();
        ObjectKindWrapper target = null;
        Element6 primary = context.GetElementsByName(StringTable5.Lookup(-844728507)).FirstOrDefault();
        HtmlElement secondary = (HtmlElement)context.GetElementsByName(StringTable5.Lookup(-844871654)).FirstOrDefault();
        if (primary != null) { target = new ObjectKindWrapper(primary); }
        else if (secondary != null) { target = new ObjectKindWrapper(secondary); }
        else { target = new ObjectKindWrapper(context.DocumentElement); }
        // A 71-character title gets one message and a 19-character title gets another, while
        // titles of 20 through 70 characters add nothing. Null and empty titles share the first
        // message.
        if (string.IsNullOrEmpty(context.Title)) { bindings.Add(new ElementBinding(this, StringTable5.Lookup(-845018043), target)); }
        else if (context.Title.Length > 70) { bindings.Add(new ElementBinding(this, StringTable5.Lookup(-845018112), target)); }
        else if (context.Title.Length < 20) { bindings.Add(new ElementBinding(this, StringTable5.Lookup(-845018076), target)); }
        return bindings;
    }
}
