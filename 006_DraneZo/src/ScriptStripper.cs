/*
 * Removes script entries from a document's value maps and reports whether anything changed.
 * StripDocumentScripts walks the record headers. It selects every header when includeAll is set,
 * and otherwise only those of value kind 0. For each one it strips the map of that header's
 * channel state, then removes one fixed key from an entry of the form-level map. StripNodeScripts
 * replaces a fixed key with empty text and recurses into child maps, with a visited set shared
 * across the recursion.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal static class ScriptStripper
{
    internal static bool StripDocumentScripts(Document document, bool includeAll)
    {
        var changed = false;
        foreach (RecordHeader6 header in document.rawDocument.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f().__n02cea0f548c63082eb5f7d8b())
        {
            if (includeAll || header.GetValueKind() == 0)
            {
                IChannelState state = document.rawDocument.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f().__n7cbc622240c6faf92fca7fdf(header.GetSequence(), header.GetSecondary());
                if (state != null)
                {
                    INamedValueMap map = state.__na9da9eac0c02df734c1add76();
                    if (map != null)
                    {
                        changed |= StripNodeScripts(map);
                    }
                }
            }
        }

        INamedValueMap formMap = document.rawDocument.__n269fb76b3df4cc1da017bd42().__na9da9eac0c02df734c1add76();
        // This removal counts as a change only when the entry, its map and the key all exist;
        // otherwise changed keeps the value set by the header loop.
        if (formMap.ContainsKey(StringDecoder2.GetString(1580230524)))
        {
            var entries = formMap[StringDecoder2.GetString(1580230524)].__na9da9eac0c02df734c1add76();
            if (entries != null && entries.ContainsKey(StringDecoder2.GetString(1581218486)))
            {
                entries.RemoveChild(StringDecoder2.GetString(1581218486));
                changed = true;
            }
        }

        return changed;
    }

    internal static bool StripNodeScripts(INamedValueMap node)
    {
        return StripNodeScripts(node, new HashSet<INamedValueMap>());
    }

    private static bool StripNodeScripts(INamedValueMap node, HashSet<INamedValueMap> visited)
    {
        var changed = false;
        // Add returns false for a map already seen, so shared or cyclic maps are handled once and
        // report no change on later visits.
        if (!visited.Add(node))
            return false;

        if (node.ContainsKey(StringDecoder2.GetString(1581203682)))
        {
            var entry = node[StringDecoder2.GetString(1581203682)];
            if (entry.GetWav() != null)
            {
                new LazyPdfObject(entry as DocumentContext, entry.GetWav().__n36ed031f86baed71a7a0b0b7(), 0, new ValueProvider2());
            }

            // The key is given an empty text value rather than removed, and this is counted as a
            // change.
            node.AddChild(StringDecoder2.GetString(1581203682), new EncodedText2((DocumentContext)node, string.Empty));
            changed = true;
        }

        foreach (string key in node.Keys())
        {
            var child = node[key];
            // Recursion follows only children whose HasOsu() is true, and never descends under one
            // fixed key.
            if (child.HasOsu() && !key.Equals(StringDecoder2.GetString(1580231945)))
            {
                changed |= StripNodeScripts(child.__na9da9eac0c02df734c1add76(), visited);
            }
        }

        return changed;
    }
}
