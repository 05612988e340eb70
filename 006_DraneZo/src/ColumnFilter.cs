/*
 * Holds three parsed value lists and tests SymbolInfo entries against them: names (primary),
 * aliases (secondary) and start values given as ranges, weight strings or integers (tertiary).
 * Each setter keeps its previous list when parsing yields null, so bad input never clears a value.
 * The secondary and tertiary getters fall back to defaults parsed from GlyphMetrics, while the
 * primary has no default. FindMatches scans a registry for entries satisfying all three lists, and
 * FindBest narrows them to one. Enumerate builds every combination instead of searching.
 */
using System;
using System.Collections.Generic;

internal sealed class ColumnFilter
{
    private ValueListParser _primary;
    private ValueListParser _secondary;
    private ValueListParser _tertiary;

    /// <summary>
    /// A null parse result leaves the earlier primary list in place.
    /// </summary>
    public void SetPrimary(string value)
    {
        ValueListParser parsed = ValueListParser.Parse(value);
        if (parsed == null)
        {
            return;
        }
        this._primary = parsed;
    }

    public void SetSecondary(string value)
    {
        ValueListParser parsed = ValueListParser.Parse(value);
        if (parsed != null)
        {
            this._secondary = parsed;
        }
    }

    /// <summary>
    /// All-or-nothing check: each string item, trimmed, must parse as a weight, and the first
    /// ArgumentException returns without storing anything. Non-string items such as ranges or
    /// integers are not checked.
    /// </summary>
    public void SetTertiary(string value)
    {
        ValueListParser parsed = ValueListParser.Parse(value);
        if (parsed != null)
        {
            foreach (object item in parsed)
            {
                if (!(item is string))
                {
                    continue;
                }
                string trimmed = ((string)item).Trim();
                try
                {
                    FontUtilities.ParseWeight(trimmed);
                }
                catch (ArgumentException)
                {
                    return;
                }
            }
            this._tertiary = parsed;
        }
    }

    public ValueListParser GetPrimary()
    {
        return this._primary;
    }

    /// <summary>
    /// While unset, each call parses a fresh default list, so callers cannot tell it from an
    /// explicit value; HasSecondary makes that distinction.
    /// </summary>
    public ValueListParser GetSecondary()
    {
        if (this._secondary == null)
        {
            return ValueListParser.Parse(GlyphMetrics.DefaultFontName);
        }
        return this._secondary;
    }

    public ValueListParser GetTertiary()
    {
        if (this._tertiary == null)
        {
            return ValueListParser.Parse(GlyphMetrics.DefaultWeight.ToString());
        }
        return this._tertiary;
    }

    /// <summary>
    /// Reports only an explicitly set list, since GetTertiary substitutes a default otherwise.
    /// </summary>
    public bool HasTertiary()
    {
        return this._tertiary != null;
    }

    public bool HasSecondary()
    {
        return this._secondary != null;
    }

    /// <summary>
    /// For each name, every registry entry is tested. The name must match case-insensitively and
    /// the alias exactly. The entry's start must fall in a tertiary range, equal a parsed weight
    /// string, or equal an integer item. Repeated names in the primary list add the same entry
    /// again.
    /// </summary>
    protected List<SymbolInfo> FindMatches(FontRegistry3 registry)
    {
        ValueListParser primary = this.GetPrimary();
        ValueListParser tertiary = this.GetTertiary();
        ValueListParser secondary = this.GetSecondary();
        List<SymbolInfo> matches = new List<SymbolInfo>();
        ICursor2<object> names = new ListCursor3<object>((List<object>)primary);
        while (names.MoveNext())
        {
            string name = (string)names.Next();
            // The descriptor map is fetched once per name; a null map skips that name but not the
            // rest.
            Dictionary<SymbolInfo, string> descriptors = registry.GetNamesByDescriptor();
            if (descriptors == null)
            {
                continue;
            }
            foreach (SymbolInfo info in descriptors.Keys)
            {
                string infoName = info.Name();
                // Both sides are lowered before comparing, so "Arial" and "ARIAL" count as the
                // same name.
                if (!name.ToLower().Equals(infoName.ToLower()))
                {
                    continue;
                }
                bool startMatches = false;
                int start = info.Start();
                ICursor2<object> ranges = new ListCursor3<object>((List<object>)tertiary);
                while (ranges.MoveNext())
                {
                    object range = ranges.Next();
                    if (range is VersionRange)
                    {
                        if (((VersionRange)range).Contains(start))
                        {
                            startMatches = true;
                        }
                    }
                    else if (range is string)
                    {
                        if (FontUtilities.ParseWeight((string)range) == start)
                        {
                            startMatches = true;
                        }
                    }
                    else if (range is int && (int)range == start)
                    {
                        startMatches = true;
                    }
                }
                bool aliasMatches = false;
                string alias = info.Alias();
                ICursor2<object> aliases = new ListCursor3<object>((List<object>)secondary);
                while (aliases.MoveNext())
                {
                    string candidate = (string)aliases.Next();
                    // Unlike the name test, the alias comparison is case-sensitive.
                    if (alias.Equals(candidate))
                    {
                        aliasMatches = true;
                    }
                }
                // Both flags are already computed, so the non-short-circuit & changes nothing; an
                // entry is kept only when start and alias both match.
                if (startMatches & aliasMatches)
                {
                    matches.Add(info);
                }
            }
        }
        return matches;
    }

    /// <summary>
    /// Returns a single match directly; otherwise the lowest Priority wins and ties keep the
    /// earliest entry. With priorities 3, 1, 1 the second entry is chosen; with no matches the
    /// result is null.
    /// </summary>
    internal SymbolInfo FindBest(FontRegistry3 registry)
    {
        List<SymbolInfo> matches = this.FindMatches(registry);
        SymbolInfo best = null;
        if (matches.Count == 1)
        {
            best = matches[0];
        }
        else
        {
            ICursor2<SymbolInfo> cursor = new ListCursor3<SymbolInfo>(matches);
            while (cursor.MoveNext())
            {
                SymbolInfo candidate = cursor.Next();
                if (best == null)
                {
                    best = candidate;
                }
                else if (candidate.Priority() < best.Priority())
                {
                    best = candidate;
                }
            }
        }
        return best;
    }

    /// <summary>
    /// Builds the cross product of names, aliases and tertiary items, each with the default
    /// quality. A VersionRange adds one entry per block start. Two names, one alias and a tertiary
    /// list of a three-block range plus a weight give 2 × 1 × (3 + 1) = 8 entries.
    /// </summary>
    public List<SymbolInfo> Enumerate()
    {
        List<SymbolInfo> result = new List<SymbolInfo>();
        ICursor2<object> names = new ListCursor3<object>((List<object>)this.GetPrimary());
        while (names.MoveNext())
        {
            string name = (string)names.Next();
            ICursor2<object> aliases = new ListCursor3<object>((List<object>)this.GetSecondary());
            while (aliases.MoveNext())
            {
                string alias = (string)aliases.Next();
                ICursor2<object> ranges = new ListCursor3<object>((List<object>)this.GetTertiary());
                while (ranges.MoveNext())
                {
                    object range = ranges.Next();
                    if (range is VersionRange)
                    {
                        int[] starts = ((VersionRange)range).GetBlockStarts();
                        for (int i = 0; i < starts.Length; i++)
                        {
                            result.Add(new SymbolInfo(name, alias, starts[i], GlyphMetrics.DefaultQuality));
                        }
                    }
                    else if (range is string)
                    {
                        int weight = FontUtilities.ParseWeight((string)range);
                        result.Add(new SymbolInfo(name, alias, weight, GlyphMetrics.DefaultQuality));
                    }
                    else if (range is int)
                    {
                        int value = (int)range;
                        result.Add(new SymbolInfo(name, alias, value, GlyphMetrics.DefaultQuality));
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Only explicitly set lists appear, each with its own label. The separator is inserted only
    /// when text already exists, so it never leads the result.
    /// </summary>
    public override string ToString()
    {
        string text = string.Empty;
        if (this._primary != null)
        {
            text = text + StringDecoder2.GetString(1579548000) + this._primary.ToString();
        }
        if (this._secondary != null)
        {
            if (text.Length > 0)
            {
                text += StringDecoder2.GetString(1580704150);
            }
            text = text + StringDecoder2.GetString(1579547917) + this._secondary.ToString();
        }
        if (this._tertiary != null)
        {
            if (text.Length > 0)
            {
                text += StringDecoder2.GetString(1580704150);
            }
            text = text + StringDecoder2.GetString(1579547935) + this._tertiary.ToString();
        }
        return text;
    }
}
