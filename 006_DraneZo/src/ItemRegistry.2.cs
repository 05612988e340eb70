/*
 * Keeps ITextRenderingState objects in a FontCache under string selector keys, each key owning a
 * list, and finds them again by key or by font name. Register either appends to a key's existing
 * list or starts a one-element list for it. Find answers with the first element of a matching
 * key's list before falling back to a scan by font name.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemRegistry
{
    private readonly Dictionaries.FontCache<string, System.Collections.Generic.List<ITextRenderingState>> items = new Dictionaries.FontCache<string, System.Collections.Generic.List<ITextRenderingState>>();

    public ItemRegistry()
    {
    }

    public void Register(string baseSelector, ITextRenderingState spanCss)
    {
        // The same object is never added twice to a key's list; Contains uses the list's default
        // equality.
        if (items.__n309b28805341e04859fd4f2d(baseSelector, out var output))
        {
            if (output.Contains(spanCss))
            {
                return;
            }
            lock (items)
            {
                output.Add(spanCss);
                return;
            }
        }
        items.__n19895a12ee4e46facaf22927(baseSelector, new List<ITextRenderingState> { spanCss });
    }

    public ITextRenderingState Find(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            // With a null or empty id, returns the first element of the list for the first key
            // enumerated, or null if nothing is enumerated.
            using (IEnumerator<string> enumerator = items.eznf().cbeh().GetEnumerator())
            {
                if (enumerator.MoveNext() && items.__n309b28805341e04859fd4f2d(enumerator.Current, out var output))
                {
                    return output[0];
                }
            }
            return null;
        }
        if (items.__n309b28805341e04859fd4f2d(id, out var output2))
        {
            return output2[0];
        }
        // No key matched, so return the first state whose GetFontName equals id, scanning lists in
        // enumeration order.
        foreach (KeyValuePair<string, List<ITextRenderingState>> item in items.eznf())
        {
            foreach (ITextRenderingState item2 in item.Value)
            {
                if (item2.GetFontName() == id)
                {
                    return item2;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Sets tag to the text after the hyphen when s has six uppercase letters followed by '-' at
    /// index 6, otherwise to s itself; "ABCDEF-Times" gives "Times", while "ABCdEF-Times" and
    /// "ABCDEF" stay unchanged.
    /// </summary>
    public void StripPrefix(string s, out string tag)
    {
        tag = s;
        if (s.Length > 6)
        {
            for (int i = 0; i <= 6; i = checked(i + 1))
            {
                if (i == 6 && s[i] == '-')
                {
                    tag = s.Substring(checked(i + 1), checked(s.Length - i - 1));
                    break;
                }
                if (!char.IsUpper(s[i]))
                {
                    break;
                }
            }
        }
    }

    public void Clear()
    {
        items.__n129aabc99679f19f842381af();
    }
}
