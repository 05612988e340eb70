/*
 * Scans the nodes that the context selects, treats each one as a page element and returns bindings
 * for elements whose content holds configured markers. An element with the first marker is
 * reported at once. An element with the second marker is split into entries and searched for a
 * prefixed numeric value. It is reported unless that value is at least 2. The nested delegate
 * cache builds each LINQ selector once and reuses it across calls through static fields.
 */
#pragma warning disable CS8981
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal sealed class ContentRuleProvider : NamedProvider, IItemProvider
{
    /// <summary>
    /// Holds one shared instance and static delegate fields that are filled on first use, so each
    /// call to GetItems reuses the same delegates instead of allocating new ones.
    /// </summary>
    [Serializable]
    private sealed class DelegateCache
    {
        public static readonly DelegateCache Instance = new DelegateCache();

        public static Func<Node3, PageElement> ToElementSelector;

        public static Func<string, string> TrimSelector;

        public static Func<string, bool> PrefixPredicate;

        internal PageElement ToElement(Node3 node)
        {
            return (PageElement)(object)node;
        }

        internal string TrimText(string text)
        {
            return text.Trim();
        }

        internal bool HasPrefix(string text)
        {
            return text.StartsWith(StringTable5.Lookup(-845021015));
        }
    }

    public ContentRuleProvider()
        : base(StringTable5.Lookup(-845020859), StringTable5.Lookup(-845020846))
    {
        SetDescription(StringTable5.Lookup(-845020818));
        SetAliases(new string[1] { StringTable5.Lookup(-844710035) });
    }

    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        List<ElementBinding> list = new List<ElementBinding>();
        NodeListBase nodes = context.SelectNodes(StringTable5.Lookup(-845020897));
        // The null-coalescing assignment stores the delegate in the static field the first time,
        // and every later call reads it back.
        Func<Node3, PageElement> selector = DelegateCache.ToElementSelector
            ?? (DelegateCache.ToElementSelector = DelegateCache.Instance.ToElement);
        foreach (PageElement element in ((IEnumerable<Node3>)nodes).Select(selector))
        {
            if (element.Content.Contains(StringTable5.Lookup(-845020877)))
            {
                list.Add(new ElementBinding(this, StringTable5.Lookup(-845020724), new ObjectKindWrapper(element)));
            }
            if (element.Content.Contains(StringTable5.Lookup(-845021015)))
            {
                // Content is split on both semicolons and commas, and each part is trimmed, so a
                // leading space does not stop the prefix test below from matching.
                string[] parts = element.Content.Split(new char[] { ';', ',' });
                bool sufficient = false;
                string entry = parts.Select(DelegateCache.TrimSelector
                    ?? (DelegateCache.TrimSelector = DelegateCache.Instance.TrimText))
                    .FirstOrDefault(DelegateCache.PrefixPredicate
                        ?? (DelegateCache.PrefixPredicate = DelegateCache.Instance.HasPrefix));
                if (entry != null)
                {
                    // Example: a prefixed entry ending in "=2.5" or ":2.5" splits into two pieces,
                    // and the second parses as 2.5, which counts as sufficient.
                    string[] array = entry.Split(new char[2] { '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    double result;
                    if (array.Length > 1 && double.TryParse(array[1], NumberStyles.Any, CultureHolder2.Culture, out result))
                    {
                        sufficient = result >= 2.0;
                    }
                }
                // A missing entry, a missing value or an unparseable number all leave sufficient
                // false, so the element is reported just as it would be for a value below 2.
                if (!sufficient)
                {
                    list.Add(new ElementBinding(this, StringTable5.Lookup(-845020681), new ObjectKindWrapper(element)));
                }
            }
        }
        return list;
    }
}
